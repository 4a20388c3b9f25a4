/*
 * Derives a ListBox whose constructor adds nothing, plus a private handler that outlines a
 * 30-pixel AliceBlue square.
 */
using System.Drawing;
using System.Windows.Forms;
namespace Appointment
{
    public class DeleteListBox:ListBox
    {
        public DeleteListBox()
            : base()
        {
        }

        private void DeleteListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.Graphics.DrawRectangle(System.Drawing.Pens.AliceBlue, 2, 2, 30, 30);
        }

    }
}
