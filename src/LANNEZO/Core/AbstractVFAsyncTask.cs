/*
 * Runs a task as four delegate phases: PreExecute, Background (DoInBackground, then FinishFlag is
 * set), ProgressUpdate (OnProgressUpdate, then IsProgressUpdate is cleared) and PostExecute, which
 * hands OnPostExecute's result to any callbacks. PublishProgress raises IsProgressUpdate and polls
 * until the ProgressUpdate phase clears it, so background code blocks during each update.
 * Subclasses add to the phases with += and override the virtual hooks.
 */
using System;
using System.Threading;

namespace LANNEZO.Core {
	public abstract class AbstractVFAsyncTask : IVFAsyncTask, IVFDao {
		// Private Fields
		private bool _FinishFlag = false;
		private bool _IsProgressUpdate = false;

		// Public Properties
		public Action PreExecute { get; protected set; }

		public Action Background { get; protected set; }

		public Action ProgressUpdate { get; protected set; }

		public Action PostExecute { get; protected set; }

		public bool FinishFlag {
			get { return _FinishFlag; }
			private set { _FinishFlag = value; }
		}

		public bool IsProgressUpdate {
			get { return _IsProgressUpdate; }
			private set { _IsProgressUpdate = value; }
		}

		private Action<bool> Callback { get; set; }

		// Constructors
		public AbstractVFAsyncTask () {
			PreExecute += OnPreExecute;
			// FinishFlag is set only when DoInBackground returns normally; if it throws, the flag
			// stays false.
			Background += delegate {
				DoInBackground ();
				FinishFlag = true;
			};

			ProgressUpdate += delegate {
				OnProgressUpdate ();
				IsProgressUpdate = false;
			};

			PostExecute += delegate {
				var result = OnPostExecute ();

				if (Callback != null) {
					Callback (result);
				}
			};
		}

		// Public Methods
		public void Execute (Action<bool> callback = null) {
			if (callback != null) {
				// Callbacks accumulate, so each Execute call that passes one adds another
				// listener, and all of them get the same result.
				Callback += callback;
			}

			VFAsyncTaskManager.Execute (this);
		}

		// Protected Methods
		protected abstract void DoInBackground ();

		protected void PublishProgress () {
			IsProgressUpdate = true;

			// Polls every 100 ms and never returns until the ProgressUpdate delegate has run and
			// reset the flag.
			while (IsProgressUpdate) {
				Thread.Sleep (100);
			}
		}

		protected virtual void OnPreExecute () {
		}

		protected virtual void OnProgressUpdate () {
		}

		protected virtual bool OnPostExecute () {
			return true;
		}
	}
}
