/*
 * xUnit tests for the editor: one sets registry values, runs the assembly entry point and captures
 * the first open form on idle, and the others call SaveFile and InsertLink on a new EditorForm.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Design.Tests
{
    public class EditorTests
    {
        [Theory]
        [InlineData("UTF-8", "On", "UTF-8")]
        [InlineData("", "On", "GB2312")]
        [InlineData("UTF-8", "Off", null)]
        public void MainOpensEditorInCharsetOrWebsite(string charset, string open, string expected)
        {
            Environment.SetEnvironmentVariable("PATH", Path.GetFullPath("../../../../stubs") + ":" + Environment.GetEnvironmentVariable("PATH"));
            RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\AbotGroupMailPro\AbotGroupMailPro\Settings");
            key.SetValue("ToHtmlDesignCharset", charset);
            key.SetValue("HtmlDesignOpen", open);
            EditorForm opened = null;
            EventHandler idle = null;
            // Unsubscribes first so it runs once, then records the first open form and closes it.
            idle = delegate
            {
                Application.Idle -= idle;
                opened = (EditorForm)Application.OpenForms[0];
                opened.Close();
            };
            Application.Idle += idle;
            typeof(EditorForm).Assembly.EntryPoint.Invoke(null, null);
            // Removed again in case the handler never ran; opened then stays null, as the "Off"
            // row expects.
            Application.Idle -= idle;
            Assert.Equal(expected, opened?.BodyEmailEncoding);
        }

        [Fact]
        public void SaveFileWritesBodyInCharset()
        {
            EditorForm form = new EditorForm();
            form.Body.Text = "你好";
            string path = Path.GetTempFileName();
            form.SaveFile(path);
            Assert.Equal(new byte[] { 0xC4, 0xE3, 0xBA, 0xC3 }, File.ReadAllBytes(path));
        }

        [Fact]
        public void InsertLinkWrapsSelectionAndRemembersUrl()
        {
            EditorForm form = new EditorForm();
            form.Body.Text = "see word";
            form.Body.Select(4, 4);
            // A fresh GUID keeps the URL out of any list saved by earlier runs.
            string url = "http://" + Guid.NewGuid() + ".example/";
            form.InsertLink(url);
            form.InsertLink("");
            Assert.Equal("see <a href=\"" + url + "\">word</a>", form.Body.Text);
            // A new LinkDialog reads the saved setting, so this proves the URL was persisted.
            Assert.True(new LinkDialog().Url.Items.Contains(url));
        }
    }
}
