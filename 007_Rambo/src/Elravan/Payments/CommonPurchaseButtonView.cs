/*
 * Concrete purchase button bound to CommonPurchaseProcessor, adding no behavior.
 */
using Rambo.Services.ViewServices;
using UnityEngine;
using UnityEngine.UI;

namespace Elravan.Payments
{
    class CommonPurchaseButtonView : BasePurchaseButtonView<CommonPurchaseProcessor>
    {

	}
}
