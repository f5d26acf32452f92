/*
 * Contract for a background job: subclasses supply the worker plus its work and completion
 * handlers.
 */
using System.ComponentModel;

namespace OBNOVIK.WorkerApp
{
    abstract public class WorkUnit
    {

        abstract public void DoWork(object sender, DoWorkEventArgs e);
        abstract public void CompletedWork(object sender, RunWorkerCompletedEventArgs e);

        abstract public BackgroundWorker GetWorker();
    }
}
