/*
 * Feeds the parsed definitions JSON and the world's group list into the shared logic obtained from
 * InitSharedLogicTask. Both inputs are read from other tasks' results, so LoadDefinitionsTaskAsync
 * and GetWorldTaskAsync must have finished before this runs.
 */
using Elravan.Common;
using Rambo.Initialization.Abstract;

namespace Rambo.Initialization.Tasks
{
    public class InitDefinitionsTask : LoadingNode
    {
        private readonly InitSharedLogicTask _initSharedLogicTask;
        private readonly GetWorldTaskAsync _getWorldTaskAsync;
        private readonly LoadDefinitionsTaskAsync _loadDefinitionsTaskAsync;

        public InitDefinitionsTask(InitSharedLogicTask initSharedLogicTask, GetWorldTaskAsync getWorldTaskAsync,
            LoadDefinitionsTaskAsync loadDefinitionsTaskAsync)
        {
            _initSharedLogicTask = initSharedLogicTask;
            _getWorldTaskAsync = getWorldTaskAsync;
            _loadDefinitionsTaskAsync = loadDefinitionsTaskAsync;
        }
        
        public override string ErrorCode { get { return "IDT"; } }

        protected override float GetTotalVolume()
        {
            return 2000f;
        }

        protected override void OnExecute()
        {
            SetDefs(_loadDefinitionsTaskAsync.ParsedDefinitionsJson, _getWorldTaskAsync.AbGroup);
        }

        private void SetDefs(object parsedDefsJson, string[] groups)
        {
            // Logic resolves the shared logic from the service container on each access, so this
            // reaches whatever ISharedLogic is registered there.
            _initSharedLogicTask.Logic.SetDefs(parsedDefsJson, groups);
        }
    }
}
