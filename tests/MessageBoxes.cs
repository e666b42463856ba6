using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The tests that show message boxes share one thread of boxes, so none runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Closes every message box that opens on the test's thread and records its text (under Mono the
/// box form keeps it in the private field msgbox_text).
/// </summary>
public sealed class MessageBoxes : IDisposable
{
    public readonly List<string> Texts = new List<string>();
    private readonly Timer timer = new Timer();

    public MessageBoxes()
    {
        timer.Interval = 20;
        timer.Tick += CloseOpenBoxes;
        timer.Start();
    }

    private void CloseOpenBoxes(object sender, EventArgs e)
    {
        foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (text != null)
            {
                Texts.Add((string)text.GetValue(form));
                form.Close();
            }
        }
    }

    public void Dispose()
    {
        timer.Stop();
        timer.Dispose();
    }
}
