/*
 * A disposable restriction that exposes a Satisfied event.
 */
using System;
using Elravan.Locale;

namespace Rambo.Models {
	public interface IRestrictionEntry : IDisposable {
		event Action Satisfied;
	}
}
