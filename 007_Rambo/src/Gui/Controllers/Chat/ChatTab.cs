/*
 * A dialog tab carrying the chat channel it stands for, assigned through a serialized field in the
 * editor.
 */
using Elravan.Gui;
using Rambo.Chat;
using Elements = Rambo.Gui.Controllers.Elements;


// ReSharper disable once CheckNamespace

namespace Rambo.Gui.Controllers.Chat
{
  public class ChatTab : Elements.DialogTab
  {
    [UnityEngine.SerializeField]
    private ChatChannel _channel;

    public ChatChannel Channel
    {
      get { return _channel; }
    }

  }
}
