using System;
using System.ComponentModel.Design;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using NorlaRix;
using PowerPointApplication = Microsoft.Office.Interop.PowerPoint.Application;
using Shape = Microsoft.Office.Interop.PowerPoint.Shape;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The add-in loaded as example/ loads it: a host window, PowerPoint's Application with one open
    /// deck, the runtime's lifecycle and the ribbon's Load.
    /// </summary>
    internal sealed class Host
    {
        public readonly PowerPointApplication Application;
        public readonly IxlarelAddIn AddIn;
        public readonly RibbonManager Ribbon;

        public Host()
        {
            Application = new PowerPointApplication(new Form().Handle.ToInt32());
            ServiceContainer services = new ServiceContainer();
            services.AddService(typeof(PowerPointApplication), Application);
            AddIn = new IxlarelAddIn(new Factory(), services);
            IEntryPoint entry = AddIn;
            entry.Initialize();
            entry.InitializeDataBindings();
            entry.FinishInitialization();
            Ribbon = (RibbonManager)entry.CreateRibbonExtensibilityObject();
            Ribbon.OnLoad();
            Application.Presentations.Open("deck.pptx");
        }

        public Presentation Deck
        {
            get { return Application.ActivePresentation; }
        }

        /// <summary>A control by its Name, or an item (from 1) of its items, or of that item's items.</summary>
        public RibbonControl Control(string name, params int[] items)
        {
            RibbonControl control = Ribbon.Controls().Single(c => c.Name == name);
            foreach (int item in items)
            {
                control = (control is RibbonMenu ? ((RibbonMenu)control).Items : ((RibbonSplitButton)control).Items)[item - 1];
            }
            return control;
        }

        public void Click(string name, params int[] items)
        {
            ((RibbonButton)Control(name, items)).PerformClick();
        }

        public RibbonComboBox Type(string name, string text)
        {
            RibbonComboBox comboBox = (RibbonComboBox)Control(name);
            comboBox.TypeText(text);
            return comboBox;
        }

        public Slide AddSlide(string layout, string master, bool hidden = false)
        {
            Design design = Deck.Designs.Cast<Design>().FirstOrDefault(d => d.SlideMaster.Name == master) ?? Deck.Designs.Add(master);
            CustomLayout custom = design.SlideMaster.CustomLayouts.Cast<CustomLayout>().FirstOrDefault(l => l.Name == layout);
            if (custom == null)
            {
                custom = design.SlideMaster.CustomLayouts.Add(design.SlideMaster.CustomLayouts.Count + 1);
                custom.Name = layout;
            }
            Slide slide = Deck.Slides.AddSlide(Deck.Slides.Count + 1, custom);
            slide.SlideShowTransition.Hidden = hidden ? MsoTriState.msoTrue : MsoTriState.msoFalse;
            return slide;
        }

        public Shape AddShape(string name)
        {
            if (Deck.Slides.Count == 0)
            {
                AddSlide("Title", "Office");
            }
            Shape shape = Deck.Slides[Deck.Slides.Count].Shapes.AddShape(10, 20, 100, 50);
            shape.Name = name;
            return shape;
        }

        public void Select(params Shape[] shapes)
        {
            Application.ActiveWindow.Select(shapes);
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
                            result = answer(form);
                            answered = true;
                            if (!form.IsDisposed && form.Visible)
                            {
                                form.Close();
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
