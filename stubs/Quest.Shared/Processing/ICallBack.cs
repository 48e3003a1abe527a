// Stand-in for Quest.Shared: the progress and cancel callback handed to long processes.
namespace Quest.Shared.Processing
{
    public interface ICallBack
    {
        bool IsAborted { get; }

        void EndProcess();
    }
}
