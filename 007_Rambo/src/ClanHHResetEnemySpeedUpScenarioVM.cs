/*
 * Supplies the speedup scenario with headhunting data for one enemy base, and turns two
 * shared-logic events into signals the scenario reacts to. Each data property queries the data
 * center again on every read, using EnemyBaseId, so that id must be set before any of them is
 * read. Base changes are re-dispatched as BasesChangedEvent, and a clan change sets ClanChanded,
 * which the scenario binds to close itself.
 */
using Elravan.Locale;
using Rambo.Gui;
using Rambo.Models;
using Rambo.Scenarios;
using Rambo.Services.ModelServices.Events;
using Rambo.Utils;
using lanvetor;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;

public class ClanHHResetEnemySpeedUpScenarioVM : ViewModelBase
{
    public string EnemyBaseId
    {
        get; set;
    }

    bool _clanChanded = false;

    public ClanHHResetEnemySpeedUpScenarioVM(IViewModelFactory factory) : base(factory)
    {
    }

    public override void OnContainerSet()
    {
        // Cleared before subscribing, so only a clan change raised after this point sets the flag.
        ClanChanded = false;
        base.OnContainerSet();

        Use<Rambo.SharedLogic.ISharedLogic>().Clan.headhunting.basesChanged += ClanHeadhuntingOnBasesChanged;
        Use<Rambo.SharedLogic.ISharedLogic>().ClanChanged += OnClanChanged;
    }

    private void OnClanChanged(ClanData clanData)
    {
        ClanChanded = true;
    }

    public bool ClanChanded
    {
        get
        {
            return _clanChanded;
        }
        private set
        {
            _clanChanded = value;
            PropertyChanged(() => ClanChanded);
        }
    }

    protected override void OnDispose()
    {    
        // Removes the same handlers added in OnContainerSet; otherwise the shared logic's events
        // keep referencing this disposed view model.
        Use<Rambo.SharedLogic.ISharedLogic>().Clan.headhunting.basesChanged -= ClanHeadhuntingOnBasesChanged;
        Use<Rambo.SharedLogic.ISharedLogic>().ClanChanged -= OnClanChanged;

        base.OnDispose();
    }

    private void ClanHeadhuntingOnBasesChanged(object bases)
    {
        Use<IEventDispatcher>().Dispatch(new BasesChangedEvent());
    }

    /// <summary>
    /// Wraps SpeedupValue as an amount of the "real" resource; a value of 30 gives a
    /// PlayerResources holding real = 30.
    /// </summary>
    public PlayerResources Cost
    {
        get
        {
            var result = new PlayerResources();
            result.SetResource("real", SpeedupValue);
            return result;
        }
    }

    public bool EnoughReal => Use<Rambo.Services.ModelServices.IDataCenter>().
        HeadhuntingModel.EnoughMoneyForReset(EnemyBaseId);

    public string GoldAppId => DefTools.GetPurchasableInAppDefId(Use<Rambo.SharedLogic.ISharedLogic>());

    public ClanDataBase Clan => Use<Rambo.Services.ModelServices.IDataCenter>().ClanManager.OwnClan;

    public bool IsBaseAvailableForSpeedup => Use<Rambo.Services.ModelServices.IDataCenter>().
        HeadhuntingModel.IsMapAvailableForSpeedup(EnemyBaseId);

    public long SpeedupTime => Use<Rambo.Services.ModelServices.IDataCenter>().
        HeadhuntingModel.GetCurrentResetTime(EnemyBaseId);

    public int SpeedupValue => Use<Rambo.Services.ModelServices.IDataCenter>().
        HeadhuntingModel.GetCurrentSpeedupValue(EnemyBaseId);

    /// <summary>
    /// The player's current "real" balance, shown in the confirmation text next to the cost.
    /// </summary>
    public int CurrentPlayerRealCount => Use<Rambo.Services.ModelServices.IDataCenter>().PlayerModel.GetResource("real");

    public void SpeedUp()
    {
        Use<Rambo.Services.ModelServices.IDataCenter>().HeadhuntingModel.
            SpeedupMapReset(EnemyBaseId);
    }
}
