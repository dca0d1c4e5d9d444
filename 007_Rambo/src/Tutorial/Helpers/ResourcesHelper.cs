using System.Collections.Generic;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;

namespace Rambo.Tutorial.Helpers
{
    /// <summary>
    /// The tutorial's work on the commands the player's actions made: sending them to the server
    /// at once, so the next step starts from the server's state.
    /// </summary>
    public class ResourcesHelper : BaseHelper
    {
        private readonly ISharedLogic _logic;

        public ResourcesHelper(IDataCenter dataCenter, ISharedLogic logic) : base(dataCenter)
        {
            _logic = logic;
        }

        [ActionHandler(TutorStartActionType.SendBatch)]
        protected void SendBatch(string value, Dictionary<string, string> additionalParams)
        {
            _logic.SendBatchForce();
        }
    }
}
