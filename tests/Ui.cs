using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanlaNia.Tests
{
    /// <summary>
    /// Runs the program as a user would: the forms are shown modally on a UI thread of their own,
    /// and a timer on that thread works through the steps, each of which waits until its window is
    /// there, then acts. A modal window opened by a step (a message box, a dialog) keeps the timer
    /// running, so the next steps answer it.
    /// </summary>
    static class Ui
    {
        public static void Run(Action show, params Func<bool>[] steps)
        {
            Exception error = null;
            int next = 0;
            Thread thread = new Thread(() =>
            {
                DateTime deadline = DateTime.Now.AddSeconds(90);
                System.Windows.Forms.Timer pump = null;
                EventHandler tick = null;
                tick = delegate
                {
                    // A timer does not tick again while its own handler waits in a modal window,
                    // so every tick hands on to a new timer before it runs a step.
                    pump.Dispose();
                    pump = new System.Windows.Forms.Timer { Interval = 100 };
                    pump.Tick += tick;
                    pump.Start();
                    if (error == null && next < steps.Length)
                    {
                        int current = next++;
                        try
                        {
                            if (!steps[current]() && next == current + 1)
                            {
                                next = current;
                            }
                        }
                        catch (Exception e)
                        {
                            error = error ?? e;
                        }
                    }
                    if (error != null || DateTime.Now > deadline)
                    {
                        error = error ?? new TimeoutException("Step " + next + " of " + steps.Length + " never became ready.");
                        foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToList())
                        {
                            form.Close();
                        }
                        Application.ExitThread();
                    }
                };
                pump = new System.Windows.Forms.Timer { Interval = 100 };
                pump.Tick += tick;
                pump.Start();
                try
                {
                    show();
                }
                catch (Exception e)
                {
                    error = error ?? e;
                }
                pump.Dispose();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromSeconds(120)))
            {
                thread.Abort();
                error = error ?? new TimeoutException("The forms did not close.");
            }
            if (error != null)
            {
                throw new Exception("The run failed: " + error.Message, error);
            }
            Assert.Equal(steps.Length, next);
        }

        /// <summary>Starts the program from its own entry point.</summary>
        public static void Start()
        {
            typeof(Form1).Assembly.GetType("Launcher.ApplicationStartup").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
        }

        public static T Open<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().LastOrDefault();
        }

        /// <summary>Waits for the form, then does what the user does in it.</summary>
        public static Func<bool> On<T>(Action<T> action) where T : Form
        {
            return () =>
            {
                T form = Open<T>();
                if (form == null || !form.Visible || Dialog() != null)
                {
                    return false;
                }
                action(form);
                return true;
            };
        }

        public static Func<bool> Until(Func<bool> condition)
        {
            return condition;
        }

        public static void Click(object form, string handler)
        {
            Type type = form.GetType();
            while (type.GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic) == null)
            {
                type = type.BaseType;
            }
            type.GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        public static T Get<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
            return (T)owner.GetType().GetProperty(name).GetValue(owner);
        }

        /// <summary>The open message box or system dialog, if any.</summary>
        public static Form Dialog()
        {
            return Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "MessageBoxForm" || f.GetType().Name == "DialogForm");
        }

        /// <summary>Answers the message box that is open, after checking its text.</summary>
        public static Func<bool> Answer(DialogResult result, string expected)
        {
            return Answer(result, text => Assert.Equal(expected, text));
        }

        public static Func<bool> Answer(DialogResult result, Action<string> check)
        {
            return () =>
            {
                Form box = Dialog();
                if (box == null || box.GetType().Name != "MessageBoxForm" || !box.Visible)
                {
                    return false;
                }
                check(Get<string>(box, "msgbox_text"));
                box.DialogResult = result;
                return true;
            };
        }

        /// <summary>
        /// Picks paths in the open folder or file dialog: it sets what the user's choice there
        /// sets, and presses OK.
        /// </summary>
        public static Func<bool> Pick(params string[] paths)
        {
            return () =>
            {
                Form form = Dialog();
                if (form == null || form.GetType().Name != "DialogForm" || !form.Visible)
                {
                    return false;
                }
                CommonDialog dialog = Get<CommonDialog>(form, "owner");
                if (dialog is FolderBrowserDialog)
                {
                    typeof(FolderBrowserDialog).GetField("selectedPath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dialog, paths[0]);
                }
                else
                {
                    Get<ComboBox>(dialog, "fileNameComboBox").Text = string.Join(" ", paths.Select(path => "\"" + path + "\""));
                    Click(dialog, "OnClickOpenSaveButton");
                    return true;
                }
                form.DialogResult = DialogResult.OK;
                return true;
            };
        }

        /// <summary>
        /// The steps that start the program and pick a folder in BrowseFileDialog, or, with no
        /// folder, the given files in its single-file mode.
        /// </summary>
        public static IEnumerable<Func<bool>> Choose(string folder, bool subFolders, params string[] files)
        {
            yield return On<Form1>(form => Click(form, "browse_button_Click"));
            if (folder != null)
            {
                yield return On<BrowseFileDialog>(dialog =>
                {
                    Get<CheckBox>(dialog, "checkbox_subFolder").Checked = subFolders;
                    Click(dialog, "folderBrowseButtonClicked");
                });
                yield return Pick(folder);
            }
            else
            {
                yield return On<BrowseFileDialog>(dialog =>
                {
                    Get<RadioButton>(dialog, "radioSingleMode").Checked = true;
                    Click(dialog, "emlBrowseButtonClicked");
                });
                yield return Pick(files);
            }
            yield return On<BrowseFileDialog>(dialog => Click(dialog, "submit_button_Click"));
        }

        /// <summary>Starts the program, chooses the source, runs the steps and closes it.</summary>
        public static void Program(IEnumerable<Func<bool>> choose, params Func<bool>[] steps)
        {
            Run(Start, choose.Concat(steps).Concat(new[] { On<Form1>(form => form.Close()) }).ToArray());
        }

        public static string TempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "lanlania-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
