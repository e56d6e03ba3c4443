/*
 * Supplies the reflection helpers and the UiTest base that the UI tests share, along with tests of
 * single controls and dialogs. Ui.Field reads private instance fields anywhere up the type chain,
 * Ui.Call invokes non-public instance methods chosen by the runtime types of their arguments, and
 * Ui.Host gives a control a shown form to live on. UiTest's static constructor collects exceptions
 * that reach the message loop and cancels any open modal dialog, so a failing test ends instead of
 * hanging. Its Dispose closes the windows, pumps messages, forces finalisation and then rethrows
 * what was collected. Main is the entry point of the child process that the tips test starts.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ColorCycling;
using MapiMail;
using ShadowDialogs;
using Xunit;

namespace PFO2.Tests
{
    /// <summary>Reaches the private parts and protected handlers of the controls under test.</summary>
    static class Ui
    {
        public static T Field<T>(object o, string name)
        {
            // Walks from the runtime type upwards, because GetField with NonPublic does not return
            // private fields declared on base classes.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (f != null) return (T)f.GetValue(o);
            }
            // Reached only when no type in the chain declares the field.
            throw new MissingFieldException(name);
        }

        public static object Call(object o, string method, params object[] args)
        {
            // Matches overloads by the exact runtime types of args, so no argument may be null.
            // Keys.Escape, for example, selects ProcessDialogKey(Keys).
            return o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, Array.ConvertAll(args, a => a.GetType()), null).Invoke(o, args);
        }

        public static Form Host(Control c)
        {
            Form f = new Form();
            f.Controls.Add(c);
            // Showing the form creates the control's handle and gives it the form's
            // BindingContext, which data binding needs.
            f.Show();
            return f;
        }
    }

    /// <summary>
    /// A test leaves nothing to the next: the windows it opened are closed and their messages handled. An
    /// exception that reaches the message loop ends PFO2 under Mono; here it fails the test it came in.
    /// </summary>
    public abstract class UiTest : IDisposable
    {
        /// <summary>
        /// Static and shared by every test; the handler fills it and Dispose empties it.
        /// </summary>
        static readonly System.Collections.Generic.List<Exception> crashes = new System.Collections.Generic.List<Exception>();

        static UiTest()
        {
            // Registered once per process, in the static constructor, so handlers do not pile up
            // with every test instance.
            Application.ThreadException += (s, e) =>
            {
                crashes.Add(e.Exception);
                // The open dialogs return, so that the test ends (and fails) instead of waiting for ever.
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                    dialog.DialogResult = DialogResult.Cancel;
            };
        }

        public virtual void Dispose()
        {
            // A copy is iterated, because disposing a form removes it from OpenForms.
            foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                open.Dispose();
            // Lets messages left by the disposed windows be handled before the collection runs.
            Application.DoEvents();
            // What the test dropped is finalized now, while nothing draws: libgdiplus frees a font on
            // Mono's finalizer thread unsafely against one in use on this thread (a double free aborts).
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Exception[] seen = crashes.ToArray();
            // Cleared before throwing, so the next test starts with an empty list even though this
            // one fails.
            crashes.Clear();
            if (seen.Length > 0)
                throw new AggregateException("An exception reached the message loop", seen);
        }
    }

    public class ShadowDialogsTests : UiTest
    {
        [Fact]
        public void TipsFormShowsATipFromTipsRtfAndNextMovesOn()
        {
            // TipsForm reads Tips.rtf beside the program, so it runs in a process started from this
            // folder: this assembly's Main below.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(Ui).Assembly.Location + "\"");
            // UseShellExecute must be off to redirect standard output.
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process tips = Process.Start(start))
            {
                // Main writes two lines: the first tip and the tip shown after Next.
                string[] shown = tips.StandardOutput.ReadToEnd().Split('\n');
                // ReadToEnd already waits for the output to close; WaitForExit then lets the
                // process finish.
                tips.WaitForExit();
                Assert.StartsWith("Accounts - Keep one account", shown[0]);
                Assert.StartsWith("Reconcile - ", shown[1]);
            }
        }

        /// <summary>Prints the tip TipsForm shows first, then the one Next moves on to.</summary>
        static void Main()
        {
            using (TipsForm tips = new TipsForm("Tips", 0))
            {
                tips.Show();
                // The tip is read from the form's private rich text box.
                RichTextBox text = Ui.Field<RichTextBox>(tips, "richTextBox1");
                Console.WriteLine(text.Text);
                Ui.Field<Button>(tips, "btnNext").PerformClick();
                Console.WriteLine(text.Text);
            }
        }

        [Fact]
        public void NumericTextBoxRefusesBadAndUnallowedNegativeEntries()
        {
            NumericTextBox box = new NumericTextBox();
            // Each entry is refused: letters, two points, and a negative number while negatives
            // are not allowed.
            foreach (string text in new[] { "12a", "1.2.3", "-5" })
            {
                box.Text = text;
                CancelEventArgs e = new CancelEventArgs();
                Ui.Call(box, "OnValidating", e);
                Assert.True(e.Cancel && box.GetHasError(), text);
            }
            // Allowing negatives makes the "-5" still in the box valid, while a lone "-" stays
            // invalid.
            box.SetAllowNegative(true);
            Assert.True(box.IsValid());
            box.Text = "-";
            Assert.False(box.IsValid());
        }

        [Fact]
        public void NumericTextBoxEntryZeroesItsLinkedBoxAndIsFormatted()
        {
            NumericTextBox debit = new NumericTextBox(), credit = new NumericTextBox { Text = "7.50" };
            // Linked, so a valid entry in debit zeroes credit.
            debit.SetLinkedBox(credit);
            debit.Text = "12.5";
            Ui.Call(debit, "OnValidated", EventArgs.Empty);
            // Validation rewrites the text with two decimal places.
            Assert.Equal("12.50", debit.Text);
            Assert.Equal(12.5m, debit.Value);
            Assert.Equal("0.00", credit.Text);

            // The box takes a point as its decimal separator under a comma culture too.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as its decimal separator, so "1.5" tests that a point is still
            // read as one.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                debit.Text = "1.5";
                Ui.Call(debit, "OnValidated", EventArgs.Empty);
                Assert.Equal("1.50", debit.Text);
                Assert.Equal(1.5m, debit.Value);
                Assert.True(debit.ValidateInput());
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void NumericTextBoxWritesAValidEntryBackToItsBinding()
        {
            System.Data.DataTable table = new System.Data.DataTable();
            table.Columns.Add("Goal", typeof(decimal));
            table.Rows.Add(5m);
            NumericTextBox box = new NumericTextBox();
            using (Form form = Ui.Host(box))
            {
                // Bound after Ui.Host has shown the form, so a BindingContext exists; validating
                // writes 42 back to the row.
                box.DataBindings.Add("Value", table, "Goal");
                box.Text = "42";
                Ui.Call(box, "OnValidating", new CancelEventArgs());
                Assert.Equal(42m, table.Rows[0]["Goal"]);
            }
        }

        [Fact]
        public void PaletteHandsOutItsColoursInTurnAndWraps()
        {
            ColorPalette palette = new ColorPalette();
            // NextColour steps through Palette in order, and one more call wraps to the first
            // colour.
            foreach (System.Drawing.Color c in ColorPalette.Palette)
                Assert.Equal(c, palette.NextColour);
            Assert.Equal(ColorPalette.Palette[0], palette.NextColour);
            // ColorAt wraps by the palette's length: with 10 colours, ColorAt(22) is Palette[2].
            Assert.Equal(ColorPalette.Palette[2], palette.ColorAt(2 + 2 * ColorPalette.Palette.Length));
        }

        [Fact]
        public void MessageDialogReturnsTheClickedButtonsResult()
        {
            using (MessageDialog dialog = new MessageDialog())
            {
                Button[] buttons = null;
                System.Drawing.Image icon = null;
                // Shown is raised once the dialog is up inside Show's modal loop. The visible
                // buttons are sorted left to right and the middle one, No, is clicked.
                dialog.Shown += delegate
                {
                    buttons = dialog.Controls.OfType<Button>().Where(b => b.Visible).OrderBy(b => b.Left).ToArray();
                    icon = dialog.Controls.OfType<PictureBox>().Single().Image;
                    buttons[1].PerformClick();
                };
                Assert.Equal(DialogResult.No, dialog.Show("Save changes?", "PFO2", MessageButtons.YesNoCancel, MessageIcon.Question));
                Assert.Equal(new[] { "Yes", "No", "Cancel" }, buttons.Select(b => b.Text));
                // Neighbouring buttons sit 6 pixels apart.
                Assert.Equal(6, buttons[2].Left - buttons[1].Right);
                Assert.NotNull(icon);
            }
        }

        [Fact]
        public void ShadowFormLeavesRoomForItsShadowAndClosesOnEscape()
        {
            ShadowForm form = new ShadowForm();
            form.Show();
            Panel content = Ui.Field<Panel>(form, "MainPanel");
            // The content panel is smaller than the form by ShadowSize in both width and height.
            Assert.Equal(new System.Drawing.Size(form.Width - form.ShadowSize, form.Height - form.ShadowSize), content.Size);
            // True means Escape was handled; a form shown without ShowDialog is disposed when it
            // closes.
            Assert.True((bool)Ui.Call(form, "ProcessDialogKey", Keys.Escape));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void MailWithAttachmentReachesTheOutbox()
        {
            // A fresh outbox folder for each run, so exactly one .eml is expected.
            string dir = Path.Combine(Path.GetTempPath(), "pfo2-outbox-" + Guid.NewGuid().ToString("N"));
            string attachment = Path.Combine(Path.GetTempPath(), "pfo2-request.txt");
            File.WriteAllText(attachment, "licence request");
            // PFO2_OUTBOX makes the mail sender write messages into this folder.
            Environment.SetEnvironmentVariable("PFO2_OUTBOX", dir);
            try
            {
                // 0 is returned when the message is written.
                Assert.Equal(0, MailSender.SendMail("register@vendor.example", "Request", "Hello", attachment));
                string mail = File.ReadAllText(Directory.GetFiles(dir, "*.eml").Single());
                Assert.Contains("To: register@vendor.example\r\n", mail);
                Assert.Contains("Subject: Request\r\n", mail);
                Assert.Contains("filename=\"pfo2-request.txt\"", mail);
                // The attachment travels base64-encoded in the message.
                Assert.Contains(Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("licence request")), mail);

                // A missing attachment gives 11.
                Assert.Equal(11, MailSender.SendMail("a@b.example", "Request", "", attachment + ".missing"));
                // The outbox is placed under a regular file, where no folder can be made, and that
                // gives 2.
                Environment.SetEnvironmentVariable("PFO2_OUTBOX", Path.Combine(attachment, "outbox"));
                Assert.Equal(2, MailSender.SendMail("a@b.example", "Request", "", attachment));
                // Neither failed send added a file to the first outbox.
                Assert.Single(Directory.GetFiles(dir));
            }
            finally
            {
                // Cleared so later tests do not write into the outbox.
                Environment.SetEnvironmentVariable("PFO2_OUTBOX", null);
                File.Delete(attachment);
            }
        }
    }
}
