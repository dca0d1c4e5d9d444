/*
 * Sends stored campaign and source tracking values to the server. Each value is read from
 * PlayerPrefs and its key is deleted right away, so a stored value is picked up by only one run.
 * The command is sent only when at least one value is non-empty, with null as the third argument.
 */
using UnityEngine;

using Rambo.Initialization.Abstract;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Initialization.Tasks
{
  public class InitAdvertisingIds : LoadingNode
  {
    private readonly InitSharedLogicTask _sharedLogicTask;
    public InitAdvertisingIds(InitSharedLogicTask sharedLogicTask)
    {
      _sharedLogicTask = sharedLogicTask;
    }

    public override string ErrorCode
    {
      get
      {
        return "IAI";
      }
    }

    protected override void OnExecute()
    {
      string adjustCampaign = string.Empty;
      string adjustSource = string.Empty;

      if (PlayerPrefs.HasKey("adjust_campaign"))
      {
        adjustCampaign = PlayerPrefs.GetString("adjust_campaign");
        PlayerPrefs.DeleteKey("adjust_campaign");
      }

      if (PlayerPrefs.HasKey("adjust_source"))
      {
        adjustSource = PlayerPrefs.GetString("adjust_source");
        PlayerPrefs.DeleteKey("adjust_source");
      }

      if (!string.IsNullOrEmpty(adjustCampaign) || !string.IsNullOrEmpty(adjustSource))
      {
        _sharedLogicTask.Logic.Commands.SetTrackingId(adjustCampaign, adjustSource, null);
      }
    }
  }
}
