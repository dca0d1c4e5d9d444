/*
 * Gives GUI controller views their services: each property resolves its interface through Use
 * every time it is read instead of storing it, and ModelUse does the same for any model service
 * type.
 */
using Elravan.Auth;
using Elravan.Common;
using Elravan.Native.DeviceInfo;
using Elravan.Payments;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.Social;

public class GuiControllerViewModel : ViewModelBase
{
    public GuiControllerViewModel(IViewModelFactory factory) : base(factory) { }

    public IDataCenter DataCenter => Use<IDataCenter>();

    public ISharedLogic Logic => Use<ISharedLogic>();

    public IPaymentManager Payments => Use<IPaymentManager>();

    public IPlayerInfoManager PlayerInfoManager => Use<IPlayerInfoManager>();

    public IPlayersTopService PlayersTopService => Use<IPlayersTopService>();

    public IAuthManager AuthManager => Use<IAuthManager>();

    public IDeviceInfoProvider DeviceInfo => Use<IDeviceInfoProvider>();

    public T ModelUse<T>() where T : class, IModelService => Use<T>();
}
