/*
 * Reads a JSON resource's text in the background step and passes the parsed value to the callback
 * in the post step. OnPreExecute throws VFResourceNotFoundException for a resource that does not
 * exist. A read failure is kept and rethrown in OnPostExecute: as VFResourceNotFoundException for
 * a missing file or directory, otherwise wrapped in VFRuntimeException. A null resource skips the
 * read, and the callback gets null.
 */
using System;
using System.IO;
using LANNEZO.Core;

namespace LANNEZO.ExternalScene
{
    /// <summary>
    /// 指定したjsonファイルを読み取るDaoクラス; the subclasses name what the text is parsed into.
    /// </summary>
    public class VFJsonFileReadDao<T> : AbstractVFAsyncTask where T : class
    {
        private Action<T> CallbackMethod;

        private Func<string, T> Parse;

        private IVFResource JsonFile;

        private string Result;

        /// <summary>
        /// Carries a read failure out of DoInBackground so that OnPostExecute can throw it.
        /// </summary>
        private Exception CaughtException;

        protected VFJsonFileReadDao(IVFResource jsonFile, Action<T> callback, Func<string, T> parse)
        {
            JsonFile = jsonFile;
            CallbackMethod = callback;
            Parse = parse;
        }

        protected sealed override void OnPreExecute()
        {
            if (JsonFile == null)
            {
                return;
            }
            if (!JsonFile.IsExist)
            {
                throw new VFResourceNotFoundException(JsonFile);
            }
        }

        protected sealed override void DoInBackground()
        {
            if (JsonFile == null)
            {
                return;
            }
            try
            {
                Result = File.ReadAllText(JsonFile.PathWithExtention);
            }
            catch (Exception caughException)
            {
                CaughtException = caughException;
            }
        }

        protected sealed override bool OnPostExecute()
        {
            // Without a callback nothing is parsed and the task reports false, even after a good
            // read.
            if (CallbackMethod == null)
            {
                return false;
            }
            if (JsonFile == null)
            {
                CallbackMethod(null);
                return false;
            }
            if (CaughtException != null)
            {
                if (CaughtException is FileNotFoundException)
                {
                    throw new VFResourceNotFoundException(JsonFile);
                }
                if (CaughtException is DirectoryNotFoundException)
                {
                    throw new VFResourceNotFoundException(JsonFile);
                }

                throw new VFRuntimeException(CaughtException);
            }
            if (Result == null)
            {
                CallbackMethod(null);
                return false;
            }
            // Parse runs here, after the background step, and may return null; only this path
            // reports true.
            CallbackMethod(Parse(Result));
            return true;
        }
    }
}
