/*
 * Base for models that own child models: once game data is initialized, it creates one child for
 * each identifier that the subclass reports.
 */
using System.Collections.Generic;
using Elravan.Utils;
using Rambo.ServcieContainer;
using lanvetor;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
  public abstract class ModelsContainer: ModelBase
  {
    protected abstract IEnumerable<string> ChildModelIdentifiers { get; }
    protected abstract IEnumerable<IChildModel> ChildModels { get; }
    protected abstract void CreateModel(string id);
      
    protected ModelsContainer()
    {
    }

    protected override void OnDataInited(GameData gameData)
    {
      base.OnDataInited(gameData);
      ChildModelIdentifiers.ForEach(CreateModel);
    }
  }
}
