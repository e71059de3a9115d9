/*
 * Base for dialogs that go through VFDialogManager. Show stores the callback and passes the dialog
 * to the manager, and subclasses supply the message objects. Title and ButtonNG default to null,
 * so only Message and ButtonOK must be given. The string properties turn a missing message into a
 * null string.
 */
namespace LANNEZO.Core
{
    public abstract class AbstractVFDialog : IVFDialog
    {
        private DialogMethod _CallBack;
        public DialogMethod CallBack { get { return _CallBack; } }

        /// <summary>
        /// Shows the dialog without a callback, which leaves CallBack null.
        /// </summary>
        public void Show()
        {
            Show(null);
        }

        public void Show(DialogMethod callBack)
        {
            // The callback is stored first, so CallBack is already set when VFDialogManager
            // receives the dialog.
            _CallBack = callBack;
            VFDialogManager.AddDialog(this);
        }

        public virtual IVFMessage Title { get { return null; } }
        public abstract IVFMessage Message { get; }
        public virtual IVFMessage ButtonNG { get { return null; } }
        public abstract IVFMessage ButtonOK { get; }

        public string TitleMessage { get { return Title != null ? Title.Message : null; } }
        public string MessageMessage { get { return Message != null ? Message.Message : null; } }
        public string ButtonOKMessage { get { return ButtonOK != null ? ButtonOK.Message : null; } }
        public string ButtonNGMessage { get { return ButtonNG != null ? ButtonNG.Message : null; } }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
