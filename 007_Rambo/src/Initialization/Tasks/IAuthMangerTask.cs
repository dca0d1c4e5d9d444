/*
 * A task that exposes an authentication manager.
 */
using Elravan.Auth;

namespace Rambo.Initialization.Tasks {
	public interface IAuthMangerTask {
		IAuthManager AuthManager { get; }
	}
}
