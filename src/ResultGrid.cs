/*
 * A grid whose Datas property reads and sets its DataSource as a BindingList of leads; reading it
 * throws if another source type is bound.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Obsalin
{
    public class ResultGrid : DataGridView
    {
        public BindingList<Lead> Datas
        {
            get => (BindingList<Lead>)DataSource;
            set => DataSource = value;
        }
    }
}
