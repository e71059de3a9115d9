/*
 * Describes a two-button dialog that Show opens either with or without a DialogMethod. It exposes
 * the title, the message and the OK and NG labels both as IVFMessage and as plain strings, and it
 * keeps the CallBack that receives the result.
 */
namespace LANNEZO.Core
{
    public interface IVFDialog
    {
        void Show();
        void Show(DialogMethod d);
        IVFMessage Title { get; }
        IVFMessage Message { get; }
        IVFMessage ButtonOK { get; }
        IVFMessage ButtonNG { get; }
        string TitleMessage { get; }
        string MessageMessage { get; }
        string ButtonOKMessage { get; }
        string ButtonNGMessage { get; }
        DialogMethod CallBack { get; }
    }
}
