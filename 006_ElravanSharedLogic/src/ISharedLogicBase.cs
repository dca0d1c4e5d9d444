/*
 * Declares the entry point to shared game logic: command and query APIs, definitions and game
 * data, plus setup calls for definitions and state, a time provider and a build id.
 */
using System;
using Elravan.Common;

namespace Elravan.SharedLogic
{
  public interface ISharedLogicBase<out TCommandAPI, out TQueryAPI, out TDefData, TGameData> : IModelService, IContainerDependent
  {
    event Action<TGameData> DataInited;

    TCommandAPI         Commands      { get; }
    TQueryAPI           Queries       { get; }
    TDefData            Defs          { get; }
    TGameData           Data          { get; }

    void SetDefs(object defsJson, String[] groups);
    void InitState(object stateJson, object servicesJson, String platform, Action callback);
    
    TimeProvider TimeProvider {get;}

    String GetBuildId();
  }
}
