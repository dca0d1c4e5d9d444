/*
 * Marker attributes for methods, each holding one tutorial action type given in its constructor.
 * The action handler takes a start action, while both the skip and the deferred handlers take a
 * skip action.
 */
using System;

namespace Rambo.Tutorial
{
  [AttributeUsage(AttributeTargets.Method)]
  public class ActionHandlerAttribute : Attribute
  {
    public ActionHandlerAttribute(TutorStartActionType action)
    {
      ActionType = action;
    }

    public TutorStartActionType ActionType { get; private set;}
  }

  [AttributeUsage(AttributeTargets.Method)]
  public class SkipHandlerAttribute : Attribute
  {
    public SkipHandlerAttribute(TutorSkipActionType action)
    {
      ActionType = action;
    }

    public TutorSkipActionType ActionType { get; private set;}
  }

  [AttributeUsage(AttributeTargets.Method)]
  public class DefferedHandlerAttribute : Attribute
  {
    public DefferedHandlerAttribute(TutorSkipActionType action)
    {
      ActionType = action;
    }

    public TutorSkipActionType ActionType { get; private set;}
  }
}
