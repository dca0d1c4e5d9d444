/*
 * Runs a training ground's unit training timer. Each tick sends an update-units command, while
 * speed-up and abort send the matching training commands for this item. Dialog keys are rebuilt on
 * each read with the name of the unit being trained.
 */
using Rambo.Gui.Data;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Elravan.Common;

namespace Rambo.Models.MapItemTickStateStrategies
{
    public class TrainingStrategy : TickingStateStrategyBase
    {
	    public TrainingStrategy(IMapItemModel model, ISharedLogic logic, IDataCenter dataCenter, ITickScheduler scheduler, int duration)
            : base(model, logic, dataCenter, scheduler, duration)
	    {}

        protected override string SpeedUpType
        {
            get { return "recruiting"; }
        }

        public override DialogLocaleKeys SpeedUpLocaleKeys
        {
            get { return new DialogLocaleKeys("speed_up_dialog_label", "training_speed_up_dialog_question", GetObjectName()); }
        }

        public override void SpeedUp()
        {
            base.SpeedUp();
            _logic.Commands.SpeedUpTraining(_model.ItemId);
        }

        public override DialogLocaleKeys AbortLocaleKeys
        {
            get { return new DialogLocaleKeys("abort_training_label", "abort_training_question", GetObjectName()); }
        }

        public override void Abort()
        {
            _logic.Commands.AbortTraining(_model.ItemId);
        }

        protected override void Tick()
        {
            _logic.Commands.UpdateUnits(_model.ItemId);
        }

        private string GetObjectName()
        {
            TrainingGroundModel groundModel = _model as TrainingGroundModel;
            // Falls back to an empty name when the model is not a training ground or its unit id
            // has no entry in the unit definitions.
            if (groundModel != null && _logic.Defs.units.ContainsKey(groundModel.UnitDefId))
            {
                return _logic.Defs.units[groundModel.UnitDefId].name;
            }
            return string.Empty;
        }

        public override PlayerResources GetSpeedUpCost()
        {
            // Takes the cost from the training ground itself instead of the base calculation, so
            // the model must be a TrainingGroundModel here.
            return (_model as TrainingGroundModel).GetTrainingSpeedUpCost();
        }
    }
}
