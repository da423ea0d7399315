/*
 * A plain-text editor window: Save writes the text box to a chosen file in the encoding named by
 * BodyEmailEncoding, and Link wraps the selection in an anchor tag. Used URLs are kept newest
 * first in the '|'-separated LinkDialogURLs setting, which InsertLink writes and LinkDialog reads
 * to fill its list.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Design.Properties;

namespace Design
{
    public class EditorForm : Form
    {
        /// <summary>
        /// Passed to Encoding.GetEncoding on every save, so an unknown name makes SaveFile throw.
        /// </summary>
        public string BodyEmailEncoding = "GB2312";
        public TextBox Body = new TextBox();

        public EditorForm()
        {
            Body.Multiline = true;
            Body.MaxLength = int.MaxValue;
            Body.ScrollBars = ScrollBars.Both;
            Body.Dock = DockStyle.Fill;
            MenuStrip menu = new MenuStrip();
            menu.Items.Add("Save", null, delegate
            {
                SaveFileDialog dialog = new SaveFileDialog();
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    SaveFile(dialog.FileName);
                }
            });
            menu.Items.Add("Link", null, delegate
            {
                LinkDialog dialog = new LinkDialog();
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    InsertLink(dialog.Url.Text);
                }
            });
            Controls.Add(Body);
            Controls.Add(menu);
        }

        public void SaveFile(string path)
        {
            File.WriteAllBytes(path, Encoding.GetEncoding(BodyEmailEncoding).GetBytes(Body.Text));
        }

        public void InsertLink(string url)
        {
            if (url == "")
            {
                return;
            }
            // With no selection the URL also serves as the link text; assigning SelectedText
            // replaces the selection, or inserts at the caret if nothing is selected.
            string text = Body.SelectedText == "" ? url : Body.SelectedText;
            Body.SelectedText = "<a href=\"" + url + "\">" + text + "</a>";
            string urls = Settings.Default.LinkDialogURLs;
            // Exact-match check, so a repeat is not stored twice: with "a|b" saved, inserting "a"
            // changes nothing, while "c" stores "c|a|b".
            if (Array.IndexOf(urls.Split('|'), url) < 0)
            {
                // An empty setting gets the URL alone, with no trailing separator.
                Settings.Default.LinkDialogURLs = urls == "" ? url : url + "|" + urls;
                Settings.Default.Save();
            }
        }
    }

    public class LinkDialog : Form
    {
        public ComboBox Url = new ComboBox();

        public LinkDialog()
        {
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Dock = DockStyle.Bottom;
            Url.Dock = DockStyle.Top;
            // RemoveEmptyEntries drops the single empty piece that an empty setting splits into.
            Url.Items.AddRange(Settings.Default.LinkDialogURLs.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
            Controls.Add(Url);
            Controls.Add(ok);
            AcceptButton = ok;
            Text = "Link";
            Height = 90;
        }
    }
}
