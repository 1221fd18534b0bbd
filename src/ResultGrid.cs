using System.ComponentModel;
using System.Windows.Forms;

namespace Obsalin
{
    public class ResultGrid : DataGridView
    {
        private BindingList<Lead> datas = new();

        public BindingList<Lead> Datas
        {
            get => datas;
            set => DataSource = datas = value;
        }
    }
}
