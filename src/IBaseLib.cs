/*
 * Declares exception and message event delegates and a library contract that pairs each event with
 * a matching On method.
 */
namespace Lantedex.Utils
{
  public delegate void ExceptionEventHandler(object sender, ExceptionEventArgs e);
  public delegate void MessageEventHandler(object sender, MessageEventArgs e);

  public interface IBaseLib
  {
    void OnException(ExceptionEventArgs e);
    void OnMessage(MessageEventArgs e);

    event ExceptionEventHandler ExceptionEvent;
    event MessageEventHandler MessageEvent;
  }
}
