/*
 * Initialises the scene's camera manager and makes the local island camera active.
 */
using Rambo.Common;

using Rambo.Initialization.Abstract;
using Rambo.Initialization.Promise;

namespace Rambo.Initialization.Tasks
{
  public class InitCameraTask : LoadingNode
  {
    private CameraManager _cameraManager;

    public InitCameraTask()
    {
    }

    public override string ErrorCode
    {
      get
      {
        return "IC";
      }
    }

    protected override void OnExecute()
    {
      _cameraManager = CameraManager.Instance;
      if (_cameraManager == null)
      {
        // When there is no camera manager instance, the node fails by throwing before anything is
        // initialised.
        throw new LoadingNodeFailedException(this, "Can't Init Camera. CameraManager.Instance is null in InitCameraTask Start");
      }

      _cameraManager.Initialize();
      _cameraManager.SetActiveCamera(CameraType.LocalIsland);
    }

    /// <summary>
    /// Only drops the cached reference; the camera stays as it was set.
    /// </summary>
    public void Stop()
    {
      _cameraManager = null;
    }
  }
}
