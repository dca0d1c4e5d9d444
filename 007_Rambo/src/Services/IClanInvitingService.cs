/*
 * A resettable service for clan invites, started through Init.
 */
using Elravan.Common;

namespace Rambo.Services {
	public interface IClanInvitingService : IServiceBase, IResettable {
		void Init();
	}
}
