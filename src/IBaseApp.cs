/*
 * Declares an app lifecycle of Init, Run and End with exit-code and logging properties.
 */
namespace Lantedex.Utils
{
  public interface IBaseApp
  {
    void Init(string[] inCommandlineArgs);
    void Run();
    void End();
    int ExitCode { get; }
    string LoggerFilename { get; }
    string[] CommandlineArgs { get; }
  }
}
