// Stand-in for VisualHint.SmartPropertyGrid's colour drop-down content (AlphaColorPicker): only named in
// typeof(...) as a PropertyDropDownContentAttribute argument; colours are edited as text.
namespace VisualHint.SmartPropertyGrid
{
    public class AlphaColorPicker
    {
    }
}
