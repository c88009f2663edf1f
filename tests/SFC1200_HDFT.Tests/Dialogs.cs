using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// Answers the message boxes that a call opens, in order, as a user would; every answer must be
/// used.
/// </summary>
static class Dialogs
{
    public static T Answer<T>(Func<T> call, params DialogResult[] answers)
    {
        Queue<DialogResult> queue = new Queue<DialogResult>(answers);
        using (Timer timer = new Timer { Interval = 100 })
        {
            timer.Tick += (s, e) => {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    box.DialogResult = queue.Count > 0 ? queue.Dequeue() : DialogResult.Abort;
            };
            timer.Start();
            T result = call();
            Assert.Empty(queue);
            return result;
        }
    }
}
