// The host's part: loads the add-in over the stand-ins as PowerPoint and the VSTO runtime do, then
// takes a PowerPoint user's actions as typed commands, one a line (see Usage).
using System;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Tools.Ribbon;
using Shape = Microsoft.Office.Interop.PowerPoint.Shape;

/// <summary>
/// Each typed line is split into words and dispatched by its first word to a PowerPointHost action.
/// The result, or any error message, is printed before the next line is read.
/// </summary>
internal static class Program
{
    /// <summary>
    /// Printed for help and for any first word that is not a command, since both fall into the
    /// default case.
    /// </summary>
    private const string Usage =
        "commands:\n" +
        "  slide LAYOUT MASTER [hidden]             add a slide\n" +
        "  shape NAME LEFT TOP WIDTH HEIGHT [text]  add a shape (or a text box) to the last slide\n" +
        "  select [NAME ...]                        select shapes by name, or nothing\n" +
        "  click CONTROL [ITEM [SUBITEM]]           click a ribbon control, or an item (from 1) of its items\n" +
        "  type COMBOBOX TEXT                       type into a combo box\n" +
        "  deck | ribbon | help | quit";

    /// <summary>
    /// Windows Forms needs a single-threaded apartment, and the host creates a Form for
    /// PowerPoint's window.
    /// </summary>
    [STAThread]
    private static void Main()
    {
        System.Windows.Forms.Application.EnableVisualStyles();
        PowerPointHost host = new PowerPointHost();
        Console.WriteLine("add-in loaded; help lists the commands");
        string line;
        // Stops at end of input or at a line that reads quit once trimmed, so "quit " also ends
        // the session.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // Empty entries are dropped, so runs of spaces are ignored and a blank line gives no
            // words at all.
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // A missing word, a bad number, an unknown control or a wrong control type each
            // throws; only the message is printed and the loop keeps going.
            try
            {
                Run(host, words);
            }
            catch (Exception exception)
            {
                Console.WriteLine("error: " + exception.Message);
            }
        }
        // Runs the add-in's shutdown before the process exits with code 0.
        host.Quit();
        Environment.Exit(0);
    }

    private static void Run(PowerPointHost host, string[] words)
    {
        // A blank line gives null here and does nothing.
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "slide":
                // Only an exact fourth word "hidden" hides the slide: "slide Title Main hidden"
                // adds a hidden Title slide of master Main.
                Console.WriteLine("slide " + host.AddSlide(words[1], words[2], words.Length > 3 && words[3] == "hidden").SlideIndex + " added");
                break;
            case "shape":
                // Words 2 to 5 become left, top, width and height; for "shape Box 10 20 100 50
                // text" box is {10,20,100,50}, and with fewer than four numbers box[3] throws.
                float[] box = words.Skip(2).Take(4).Select(float.Parse).ToArray();
                Console.WriteLine("shape " + host.AddShape(words[1], box[0], box[1], box[2], box[3], words.Length > 6 && words[6] == "text").Name + " added");
                break;
            case "select":
                Console.WriteLine(host.Select(words.Skip(1).ToArray()) + " selected");
                break;
            case "click":
                // "click Menu 2 1" clicks item 1 of item 2 of the control named Menu.
                host.Click(words[1], words.Skip(2).Select(int.Parse).ToArray());
                Console.WriteLine("clicked");
                break;
            case "type":
                // The remaining words are joined with single spaces, so repeated spaces in the
                // typed text collapse to one.
                RibbonComboBox comboBox = host.Type(words[1], string.Join(" ", words.Skip(2)));
                Console.WriteLine(comboBox.Name + ": " + comboBox.Text);
                break;
            case "deck":
                PrintDeck(host.Deck);
                break;
            case "ribbon":
                // Groups are skipped; every other control is printed with its name as the start of
                // its path.
                foreach (RibbonControl control in host.Ribbon.Controls().Where(c => !(c is RibbonGroup)))
                {
                    PrintControl(control, control.Name);
                }
                break;
            default:
                Console.WriteLine(Usage);
                break;
        }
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
        // Each custom XML part adds " root=text"; for example, a part <tag>x</tag> gives " tag=x",
        // and no parts give an empty string.
        return string.Concat(data.Cast<CustomXMLPart>().Select(part => " " + part.DocumentElement.BaseName + "=" + part.DocumentElement.Text));
    }

    private static void PrintControl(RibbonControl control, string path)
    {
        // A combo box prints its text, a disabled mark and its item labels, then stops.
        RibbonComboBox comboBox = control as RibbonComboBox;
        if (comboBox != null)
        {
            Console.WriteLine(path + ": \"" + comboBox.Text + "\"" + (comboBox.Enabled ? "" : " (disabled)") + ", items "
                + string.Join(" ", comboBox.Items.Select(item => item.Label)));
            return;
        }
        if (control is RibbonToggleButton && ((RibbonToggleButton)control).Checked)
        {
            Console.WriteLine(path + ": checked");
        }
        // Items are numbered from 1 and appended to the path, as in "Menu 2 1", the same numbering
        // the click command takes.
        if (control is RibbonMenu || control is RibbonSplitButton)
        {
            var items = PowerPointHost.Items(control);
            for (int i = 0; i < items.Count; i++)
            {
                PrintControl(items[i], path + " " + (i + 1));
            }
        }
    }
}
