/*
 * Reads two per-user registry settings before showing the editor form: a body charset, which
 * defaults to GB2312 when absent or empty, and a switch that must be present and not "Off".
 * Otherwise the program starts iexplore on a fixed address and returns without showing the form.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;

namespace Design
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            EditorForm htmlForm = new EditorForm();

            try
            {
                // A missing key leaves softRegKey null, so both values read as missing.
                using RegistryKey softRegKey = Registry.CurrentUser.OpenSubKey(@"Software\AbotGroupMailPro\AbotGroupMailPro\Settings");
                htmlForm.BodyEmailEncoding = (string)(softRegKey?.GetValue("ToHtmlDesignCharset"));
                if (htmlForm.BodyEmailEncoding == null || htmlForm.BodyEmailEncoding == "")
                {
                    htmlForm.BodyEmailEncoding = "GB2312";
                }
                string isOpen = (string)(softRegKey?.GetValue("HtmlDesignOpen"));
                // Only a value other than missing, empty or "Off" lets startup continue; for
                // example "On" falls through to Application.Run.
                if (isOpen == null || isOpen == "" || isOpen == "Off")
                {
                    ProcessStartInfo info = new ProcessStartInfo();
                    info.FileName = "iexplore";
                    info.Arguments = "http://groupmail.example";
                    info.WindowStyle = ProcessWindowStyle.Normal;
                    info.CreateNoWindow = false;
                    Process.Start(info);
                    return;
                }
            }
            catch (Exception e)
            {
                // After the message box, control falls through, so a failed registry read still
                // opens the editor.
                MessageBox.Show(e.ToString());
            }

            htmlForm.StartPosition = FormStartPosition.CenterScreen; //设置窗体的启动位置
            Application.Run(htmlForm);
        }
    }
}
