/*
 * Runs a project import through the request's project manager and exposes a progress message and a
 * percentage for binding. ImportAsync creates a cancellation source and reports progress until the
 * import returns. It then stores the project and calls the failure callback if any issue has Error
 * severity, or the success callback otherwise. Reset cancels an import in progress, releases the
 * source and clears the displayed values.
 */
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace solroFen.Studio.Core.Shell.Wizards
{
    public class ImportInProgressPageViewModel : Contract.ObservableObject
    {
        private readonly Action<ImportProjectResult> _success;
        private readonly Action<ImportProjectResult> _failure;
        private string _message;
        private double _progress;
        /// <summary>
        /// _source is non-null only between the start of ImportAsync and its disposal; the progress
        /// handler and Reset rely on this null state.
        /// </summary>
        private CancellationTokenSource _source;

        public ImportInProgressPageViewModel(Action<ImportProjectResult> success, Action<ImportProjectResult> failure)
        {
            _success = success;
            _failure = failure;
            _message = string.Empty;
        }

        public Project Project { get; private set; }

        public string Message
        {
            get { return _message; }
            private set { SetProperty(ref _message, value); }
        }

        public double Progress
        {
            get { return _progress; }
            private set { SetProperty(ref _progress, value); }
        }

        public async Task ImportAsync(ImportProjectRequest request)
        {
            _source = new CancellationTokenSource();

            Message = Resources.Translations.FetchingClasses;
            // Percent arrives as a fraction: 0.4567 shows "(45.67%)" in the message and sets
            // Progress to 45.67.
            var progress = new Progress<double>(
                percent =>
                {
                    // This is done in the main thread.
                    // It can happen that the progress is invoked after the _source has been disposed, so we check.
                    if (_source == null || _source.Token.IsCancellationRequested)
                    {
                        return;
                    }

                    Message = Resources.Translations.FetchingClasses + " (" + string.Format("{0:0.00}", percent * 100D) + "%)";
                    Progress = percent * 100D;
                });

            var result = await request.ProjectManager.ImportProjectAsync(
                request,
                _source.Token,
                progress);
            // Project is set before either callback runs, so callbacks can read it.
            Project = result.Project;

            // Warnings and information issues still count as success; only an Error severity
            // routes to the failure callback.
            if (result.Issues.Any(i => i.Severity == Severity.Error))
            {
                _failure(result);
            }
            else
            {
                _success(result);
            }


            // Disposing also nulls _source, so any progress reports that arrive afterwards are
            // ignored by the handler's check.
            DisposeSource();
        }

        public void Reset()
        {
            // Cancelling before disposing signals the running import through its token and makes
            // the progress handler skip later updates.
            _source?.Cancel();
            DisposeSource();

            Message = string.Empty;
            Progress = 0;
        }

        private void DisposeSource()
        {
            _source?.Dispose();
            _source = null;
        }
    }
}
