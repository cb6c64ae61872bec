using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using NorlaRix;
using Shape = Microsoft.Office.Interop.PowerPoint.Shape;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>What the tests add to the host's part of example/.</summary>
    internal static class Host
    {
        /// <summary>A shape on the last slide, which is made first when the deck has none.</summary>
        public static Shape AddShape(this PowerPointHost host, string name)
        {
            if (host.Deck.Slides.Count == 0)
            {
                host.AddSlide("Title", "Office");
            }
            return host.AddShape(name, 10, 20, 100, 50);
        }

        public static void Select(this PowerPointHost host, params Shape[] shapes)
        {
            host.Application.ActiveWindow.Select(shapes);
        }

        /// <summary>Replaces the add-in's dice, so that the nag screen after a conversion shows or not.</summary>
        public static void NagAfterConversion(bool shows)
        {
            int seed = Enumerable.Range(0, 100).First(s => (new Random(s).Next(0, 5) == 3) == shows);
            typeof(IxlarelAddIn).GetField("random", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Random(seed));
        }

        public static object Field(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
                if (field != null)
                {
                    return field.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }
    }

    /// <summary>
    /// Answers the modal windows the add-in opens: waits for a visible form that matches, runs the
    /// answer on that form's own thread, and closes the form unless the answer already did.
    /// </summary>
    internal static class Dialogs
    {
        public static Task<T> Answer<T>(Func<Form, bool> match, Func<Form, T> answer)
        {
            return Task.Run(() =>
            {
                DateTime end = DateTime.Now.AddSeconds(60);
                while (DateTime.Now < end)
                {
                    Form form = null;
                    try
                    {
                        form = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.IsHandleCreated && match(f));
                    }
                    catch (InvalidOperationException)
                    {
                    }
                    bool answered = false;
                    T result = default(T);
                    // The answer waits for the form's Shown, that is until its Load has run.
                    form?.Invoke(new Action(() =>
                    {
                        if ((bool)Host.Field(form, "shown_raised"))
                        {
                            try
                            {
                                result = answer(form);
                                answered = true;
                            }
                            finally
                            {
                                if (!form.IsDisposed && form.Visible)
                                {
                                    form.Close();
                                }
                            }
                        }
                    }));
                    if (answered)
                    {
                        return result;
                    }
                    Thread.Sleep(50);
                }
                throw new TimeoutException("no window came up");
            });
        }

        public static bool IsMessageBox(Form form)
        {
            return form.GetType().Name == "MessageBoxForm";
        }
    }
}
