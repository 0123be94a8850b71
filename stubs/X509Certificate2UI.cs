// Stand-in for Windows' certificate picker (X509Certificate2UI.SelectFromCollection), which
// throws NotImplementedException in Mono. Compiled into the program only when not building on
// Windows: a plain dialog listing the collection's certificates, OK and Cancel.
using System.Drawing;
using System.Windows.Forms;

namespace System.Security.Cryptography.X509Certificates
{
    public static class X509Certificate2UI
    {
        public static X509Certificate2Collection SelectFromCollection(X509Certificate2Collection certificates, string title, string message, X509SelectionFlag selectionFlag)
        {
            var selecionados = new X509Certificate2Collection();
            using (var form = new Form())
            {
                form.Text = title;
                form.ClientSize = new Size(640, 300);
                form.StartPosition = FormStartPosition.CenterScreen;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MinimizeBox = form.MaximizeBox = false;

                // In this stub the picker is a WinForms ListView whose items hold each
                // X509Certificate2 in Tag. Windows instead shows its own native certificate
                // dialog, so code that reaches into these controls, as the tests do, works only
                // with this stub.
                var lista = new ListView { Bounds = new Rectangle(10, 35, 620, 220), View = View.Details, FullRowSelect = true, HideSelection = false };
                lista.MultiSelect = selectionFlag == X509SelectionFlag.MultiSelection;
                lista.Columns.Add("Emitido para", 230);
                lista.Columns.Add("Emitido por", 200);
                lista.Columns.Add("Válido de", 90);
                lista.Columns.Add("Válido até", 90);
                foreach (X509Certificate2 certificado in certificates)
                    lista.Items.Add(new ListViewItem(new[] { certificado.GetNameInfo(X509NameType.SimpleName, false), certificado.GetNameInfo(X509NameType.SimpleName, true),
                        certificado.NotBefore.ToShortDateString(), certificado.NotAfter.ToShortDateString() }) { Tag = certificado });
                if (lista.Items.Count > 0)
                    lista.Items[0].Selected = true;

                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(470, 265, 75, 25) };
                var cancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(555, 265, 75, 25) };
                form.Controls.AddRange(new Control[] { new Label { Text = message, Bounds = new Rectangle(10, 10, 620, 20) }, lista, ok, cancelar });
                form.AcceptButton = ok;
                form.CancelButton = cancelar;

                if (form.ShowDialog() == DialogResult.OK)
                    foreach (ListViewItem item in lista.SelectedItems)
                        selecionados.Add((X509Certificate2)item.Tag);
            }
            return selecionados;
        }
    }
}
