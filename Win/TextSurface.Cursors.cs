using System.Windows.Input;

public static partial class TextSurface
{
    /// <summary>
    /// The tool cursors, embedded in this assembly as "&lt;name&gt;.cur".
    /// </summary>
    public static class Cursors
    {
        public static Cursor getCursor(string name)
        {
            return new Cursor(typeof(Cursors).Assembly.GetManifestResourceStream(name + ".cur"));
        }

        public static readonly Cursor Pencil = getCursor("Pencil");
    }
}
