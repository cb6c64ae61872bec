// The host's part: loads the add-in over the stand-ins as PowerPoint and the VSTO runtime do, then
// takes a PowerPoint user's actions as typed commands, one a line (see Usage).
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using NorlaRix;
using PowerPointApplication = Microsoft.Office.Interop.PowerPoint.Application;
using Shape = Microsoft.Office.Interop.PowerPoint.Shape;

internal static class Program
{
    private const string Usage =
        "commands:\n" +
        "  slide LAYOUT MASTER [hidden]          add a slide\n" +
        "  shape NAME LEFT TOP WIDTH HEIGHT [text]  add a shape (or a text box) to the last slide\n" +
        "  select [NAME ...]                     select shapes by name, or nothing\n" +
        "  click CONTROL [ITEM [SUBITEM]]        click a ribbon control, or an item (from 1) of its items\n" +
        "  type COMBOBOX TEXT                    type into a combo box\n" +
        "  deck | ribbon | help | quit";

    [STAThread]
    private static void Main()
    {
        System.Windows.Forms.Application.EnableVisualStyles();
        Form window = new Form { Text = "PowerPoint" };
        PowerPointApplication application = new PowerPointApplication(window.Handle.ToInt32());
        ServiceContainer services = new ServiceContainer();
        services.AddService(typeof(PowerPointApplication), application);

        IEntryPoint addIn = new IxlarelAddIn(new Factory(), services);
        addIn.Initialize();
        addIn.InitializeDataBindings();
        addIn.FinishInitialization();
        RibbonManager ribbon = (RibbonManager)addIn.CreateRibbonExtensibilityObject();
        ribbon.OnLoad();
        application.Presentations.Open("example.pptx");
        Console.WriteLine("add-in loaded; " + Usage.Split('\n')[0] + " help lists them");

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "quit")
            {
                break;
            }
            try
            {
                Run(application, ribbon, words);
            }
            catch (Exception exception)
            {
                Console.WriteLine("error: " + exception.Message);
            }
        }
        addIn.OnShutdown();
        Environment.Exit(0);
    }

    private static void Run(PowerPointApplication application, RibbonManager ribbon, string[] words)
    {
        Presentation deck = application.ActivePresentation;
        switch (words[0])
        {
            case "slide":
                Design design = deck.Designs.Cast<Design>().FirstOrDefault(d => d.SlideMaster.Name == words[2]) ?? deck.Designs.Add(words[2]);
                CustomLayout layout = design.SlideMaster.CustomLayouts.Cast<CustomLayout>().FirstOrDefault(l => l.Name == words[1]);
                if (layout == null)
                {
                    layout = design.SlideMaster.CustomLayouts.Add(design.SlideMaster.CustomLayouts.Count + 1);
                    layout.Name = words[1];
                }
                Slide slide = deck.Slides.AddSlide(deck.Slides.Count + 1, layout);
                slide.SlideShowTransition.Hidden = words.Length > 3 && words[3] == "hidden" ? MsoTriState.msoTrue : MsoTriState.msoFalse;
                Console.WriteLine("slide " + slide.SlideIndex + " added");
                break;
            case "shape":
                Shapes shapes = deck.Slides[deck.Slides.Count].Shapes;
                float[] box = words.Skip(2).Take(4).Select(float.Parse).ToArray();
                Shape shape = words.Length > 6 && words[6] == "text"
                    ? shapes.AddTextbox(box[0], box[1], box[2], box[3])
                    : shapes.AddShape(box[0], box[1], box[2], box[3]);
                shape.Name = words[1];
                Console.WriteLine("shape " + shape.Name + " added");
                break;
            case "select":
                List<Shape> selected = deck.Slides.Cast<Slide>().SelectMany(s => s.Shapes.Cast<Shape>()).Where(s => words.Skip(1).Contains(s.Name)).ToList();
                application.ActiveWindow.Select(selected);
                Console.WriteLine(selected.Count + " selected");
                break;
            case "click":
                RibbonControl control = Find(ribbon, words[1]);
                foreach (string position in words.Skip(2))
                {
                    control = Items(control)[int.Parse(position) - 1];
                }
                ((RibbonButton)control).PerformClick();
                Console.WriteLine("clicked");
                break;
            case "type":
                RibbonComboBox comboBox = (RibbonComboBox)Find(ribbon, words[1]);
                comboBox.TypeText(string.Join(" ", words.Skip(2)));
                Console.WriteLine(comboBox.Name + ": " + comboBox.Text);
                break;
            case "deck":
                PrintDeck(deck);
                break;
            case "ribbon":
                foreach (RibbonControl item in ribbon.Controls().Where(c => !(c is RibbonGroup)))
                {
                    PrintControl(item, item.Name);
                }
                break;
            default:
                Console.WriteLine(Usage);
                break;
        }
    }

    private static RibbonControl Find(RibbonManager ribbon, string name)
    {
        RibbonControl control = ribbon.Controls().FirstOrDefault(c => c.Name == name);
        if (control == null)
        {
            throw new ArgumentException("no ribbon control " + name);
        }
        return control;
    }

    private static IList<RibbonControl> Items(RibbonControl control)
    {
        return control is RibbonMenu ? ((RibbonMenu)control).Items : ((RibbonSplitButton)control).Items;
    }

    private static void PrintDeck(Presentation deck)
    {
        Console.WriteLine(deck.Name + Parts(deck.CustomerData));
        foreach (Slide slide in deck.Slides)
        {
            Console.WriteLine("  slide " + slide.SlideIndex + " (" + slide.CustomLayout.Name + ", " + slide.Design.SlideMaster.Name
                + (slide.SlideShowTransition.Hidden == MsoTriState.msoTrue ? ", hidden" : "") + ")" + Parts(slide.CustomerData));
            foreach (Shape shape in slide.Shapes)
            {
                Console.WriteLine("    " + shape.Name + " " + shape.Left + "," + shape.Top + " " + shape.Width + "x" + shape.Height + Parts(shape.CustomerData));
            }
        }
    }

    private static string Parts(CustomerData data)
    {
        return string.Concat(data.Cast<CustomXMLPart>().Select(part => " " + part.DocumentElement.BaseName + "=" + part.DocumentElement.Text));
    }

    private static void PrintControl(RibbonControl control, string path)
    {
        if (control is RibbonComboBox)
        {
            RibbonComboBox comboBox = (RibbonComboBox)control;
            Console.WriteLine(path + ": \"" + comboBox.Text + "\"" + (comboBox.Enabled ? "" : " (disabled)") + ", items "
                + string.Join(" ", comboBox.Items.Select(item => item.Label)));
            return;
        }
        if (control is RibbonToggleButton && ((RibbonToggleButton)control).Checked)
        {
            Console.WriteLine(path + ": checked");
        }
        if (control is RibbonMenu || control is RibbonSplitButton)
        {
            IList<RibbonControl> items = Items(control);
            for (int i = 0; i < items.Count; i++)
            {
                PrintControl(items[i], path + " " + (i + 1));
            }
        }
    }
}
