/// <summary>
/// Processが実行する処理。実装は呼び出し側が渡す
/// </summary>
interface IProcess
{
    /// <summary>
    /// Runs once, before the first Update.
    /// </summary>
    void Initialize();

    /// <summary>
    /// Runs on every Execute. Returns true when the process is done.
    /// </summary>
    bool Update();
}
