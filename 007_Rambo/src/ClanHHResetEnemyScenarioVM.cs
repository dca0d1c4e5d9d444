/*
 * Supplies the reset scenario with data about one enemy base, identified by EnemyBaseId, by
 * querying the headhunting model on every property read. On container setup it subscribes to the
 * clan's headhunting basesChanged and re-dispatches each one as a BasesChangedEvent, which the
 * scenario's wait step listens for. It also subscribes to the clan-changed event, which sets
 * ClanChanded so the bound scenario closes. OnDispose removes both handlers, and removes the bases
 * handler only if the clan and its headhunting still exist.
 */
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using Rambo.SharedLogic;
using lanvetor.rambo.clanData;

public class ClanHHResetEnemyScenarioVM : ViewModelBase
{
    private bool _clanChanded;

    public ClanHHResetEnemyScenarioVM(IViewModelFactory factory) : base(factory)
    {
    }
    /// <summary>
    /// Must be set before Reset or IsBaseAvailableForReset is used; ClanHhNpcItemViewModel sets it
    /// right after creating this model.
    /// </summary>
    public string EnemyBaseId { get; set; }

    public override void OnContainerSet()
    {
        // Starts each container setup at false, which the scenario's binding ignores.
        ClanChanded = false;
        base.OnContainerSet();
        Use<ISharedLogic>().Clan.headhunting.basesChanged += ClanHeadhuntingOnBasesChanged;
        Use<ISharedLogic>().ClanChanged += OnClanChanged;
    }

    private void OnClanChanged(ClanData clanData)
    {
        ClanChanded = true;
    }

    public bool ClanChanded
    {
        get { return _clanChanded; }
        private set { _clanChanded = value; PropertyChanged(() => ClanChanded); }
    }

    protected override void OnDispose()
    {
        if (Use<ISharedLogic>().Clan != null && Use<ISharedLogic>().Clan.headhunting != null)
        {
            Use<ISharedLogic>().Clan.headhunting.basesChanged -= ClanHeadhuntingOnBasesChanged;
        }

        Use<ISharedLogic>().ClanChanged -= OnClanChanged;
        base.OnDispose();
    }

    private void ClanHeadhuntingOnBasesChanged(object data)
    {
        Use<IEventDispatcher>().Dispatch(new BasesChangedEvent());
    }

    public bool EnoughAmmo
    {
        get { return Use<IDataCenter>().HeadhuntingModel.IsEnoughAmmoToResetBase(); }
    }

    public bool IsBaseAvailableForReset
    {
        get
        {
            return Use<IDataCenter>().HeadhuntingModel.IsMapAvailableForActions(EnemyBaseId);
        }
    }

    public long ResetTime
    {
        // Reset duration as a long, which the scenario formats with MsToFormatedString in the
        // confirmation text.
        get { return (long)Use<IDataCenter>().HeadhuntingModel.GetBaseResetDuration(); }
    }

    public void Reset()
    {
        Use<IDataCenter>().HeadhuntingModel.ResetMap(EnemyBaseId);
    }
}
