// Stand-in for Unity's UI (not rebuilt): no drawing; a text that changes prints a line.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string _text = "";
        Color _color;

        public string text
        {
            get { return _text; }
            set { _text = value; System.Console.WriteLine("[text] " + name + ": " + value); }
        }

        public Color color
        {
            get { return _color; }
            set
            {
                if (_color != value) System.Console.WriteLine("[text] " + name + " turns " + value);
                _color = value;
            }
        }
    }

    public class RawImage : Behaviour { }
    public class Button : Behaviour { }
}
