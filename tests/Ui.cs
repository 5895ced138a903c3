using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the programs' windows as a user would: clicks, reads private controls, and answers
/// every MessageBox a click opens so that no test waits on one.
/// </summary>
static class Ui
{
    public static T Get<T>(object form, string name)
    {
        return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
    }

    /// <summary>
    /// Runs the action and returns the text of each MessageBox it showed, closing each one.
    /// </summary>
    public static List<string> Answer(Action action)
    {
        List<string> texts = new List<string>();
        Timer timer = new Timer();
        timer.Interval = 20;
        timer.Tick += delegate
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
            {
                texts.Add(Get<string>(box, "msgbox_text"));
                box.Close();
            }
        };
        timer.Start();
        try
        {
            action();
        }
        finally
        {
            timer.Dispose();
        }
        return texts;
    }
}
