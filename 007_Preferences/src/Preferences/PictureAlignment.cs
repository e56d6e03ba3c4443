/*
 * Chooses where PreferencesControl places its picture within the button panel.
 */
using System.Windows.Forms;
namespace Preferences
{
    public enum PictureAlignment
    {
        Bottom, Top
    }
}
