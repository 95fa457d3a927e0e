/*
 * Parses UX XML command expressions for add-ins and implements three commands on them: setting or
 * toggling a workspace item's visibility, opening an add-in dialog, and showing a local or remote
 * page in a web dialog. UxXmlCommandContext splits an expression into a command name and arguments
 * once, on first access, and each command reads its arguments from it in Execute. Every Execute
 * returns false for null inputs or a missing first argument.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using AttrType = Talretec.Foundation.Interface.AttrType;

namespace Talretec.Foundation.UI.Addin
{
    /// <summary>
    /// Parsing waits until Command or Arguments is first read, and the result is then cached. A
    /// null expression leaves both properties null.
    /// </summary>
    public sealed class UxXmlCommandContext
    {
        private string Expression { get; set; }
        
        private bool isParsed = false;
        private string command = null;
        private List<string> arguments = null;

        public string Command
        {
            get
            {
                if (isParsed == false)
                {
                    Parse();
                }

                return command;
            }
        }

        public List<string> Arguments
        {
            get
            {
                if (isParsed == false)
                {
                    Parse();
                }

                return arguments;
            }
        }

        public UxXmlCommandContext(string expression)
        {
            Expression = expression;
        }

        private void Parse()
        {
            if (Expression != null)
            {
                // Example: "{'TalretecShowDialog' 'dlg1' false}" gives command TalretecShowDialog
                // and arguments [dlg1, false]. Braces are trimmed only at the ends and splitting
                // is on single spaces, so double spaces yield empty arguments and quoted text with
                // spaces is split.
                var split = Expression.TrimStart().Trim(new char[] { '{', '}' }).Split(new char[] { ' ' });

                // Leading whitespace is removed before the braces but trailing whitespace is not,
                // so with a space after the closing brace the brace stays on the last argument.
                // Split always returns at least one element, so an empty expression gives an empty
                // command with no arguments.
                if (split != null && split.Length > 0)
                {
                    // Quotes are stripped only from the two ends of each token.
                    command = split[0].Trim(new char[] { '\'' });
                    arguments = new List<string>(split.Length - 1);

                    for (int i = 1; i < split.Length; ++i)
                    {
                        arguments.Add(split[i].Trim(new char[] { '\'' }));
                    }
                }
            }

            // This is set even for a null expression, so parsing is never retried.
            isParsed = true;
        }
    }

    public sealed class TalretecSetWorkspaceVisibility : IUxXmlCommand
    {
        public const string Command = "TalretecSetWorkspaceVisibility";

        /// <summary>
        /// Argument 0 names the workspace item, scoped to the adapter's manifest id and the current
        /// frame. An optional second argument must read "true" or "false" in any letter case,
        /// because bool.Parse throws on anything else. Without it the item toggles, and any state
        /// other than Show becomes Show.
        /// </summary>
        public bool Execute(Talretec.Frame.FrameEngine engine, AddinAdapter adapter, UxXmlCommandContext context)
        {
            if (engine == null || adapter == null || context == null)
            {
                return false;
            }

            if (context.Arguments == null || context.Arguments.Count < 1)
            {
                return false;
            }

            var key = context.Arguments[0];

            // Optional Argument 가 없으면 Visibility 를 Toggle
            AttrType.Visibility visibility = default(AttrType.Visibility);
            if (context.Arguments.Count > 1)
            {
                visibility = bool.Parse(context.Arguments[1]) ? AttrType.Visibility.Show : AttrType.Visibility.Hide;
            }
            else
            {
                visibility = engine.AddinManager.GetWorkspaceItemVisibility(adapter.Manifest.Id, engine.FrameManager.CurrentFrame, key) == AttrType.Visibility.Show ?
                     AttrType.Visibility.Hide : AttrType.Visibility.Show;
            }

            engine.AddinManager.SetWorkspaceItemVisibility(adapter.Manifest.Id, engine.FrameManager.CurrentFrame, key, visibility);
            return true;
        }
    }

    public sealed class TalretecShowDialog : IUxXmlCommand
    {
        public const string Command = "TalretecShowDialog";

        /// <summary>
        /// Argument 0 is the dialog id, and the dialog opens modally unless a second argument is
        /// given. TryParse outputs false when it fails, so any second argument other than "true",
        /// such as {'TalretecShowDialog' 'dlg1' yes}, opens it modelessly. Returns false when the
        /// adapter has no dialog with that id.
        /// </summary>
        public bool Execute(Talretec.Frame.FrameEngine engine, AddinAdapter adapter, UxXmlCommandContext context)
        {
            if (engine == null || adapter == null || context == null)
            {
                return false;
            }

            if (context.Arguments == null || context.Arguments.Count < 1)
            {
                return false;
            }

            var id = context.Arguments[0];

            var dlg = adapter.GetDialog(id);
            if (dlg != null)
            {
                bool isModal = true;

                if (context.Arguments.Count > 1)
                {
                    bool.TryParse(context.Arguments[1], out isModal);
                }

                if (isModal == true)
                {
                    dlg.ShowDialog();
                }
                else
                {
                    dlg.Show();
                }

                return true;
            }

            return false;
        }
    }

    public sealed class TalretecLoadPage : IUxXmlCommand
    {
        public const string Command = "TalretecLoadPage";

        public bool Execute(Talretec.Frame.FrameEngine engine, AddinAdapter adapter, UxXmlCommandContext context)
        {
            if (engine == null || adapter == null || context == null)
            {
                return false;
            }

            if (context.Arguments == null || context.Arguments.Count < 1)
            {
                return false;
            }

            var path = context.Arguments[0];
            string uri = null;
            // An absolute, well-formed URI is used as given. Anything else goes through
            // adapter.GetFullPath and is used only if that file exists, so a relative path to a
            // missing file returns false.
            if (Uri.IsWellFormedUriString(path, UriKind.Absolute))
            {
                uri = path;
            }
            else
            {
                var fullPath = adapter.GetFullPath(path);
                if (File.Exists(fullPath))
                {
                    uri = fullPath;
                }
            }

            if (uri != null)
            {
                // The page opens modally in a web dialog built from the common_web_dlg.xml layout,
                // with isTransparency and isAutoClosed enabled.
                var dlg = new WebViewDlg(engine.ControlEngine, uri, "common_web_dlg.xml")
                {
                    isTransparency = true,
                    isAutoClosed = true
                };

                dlg.ShowDialog();
                return true;
            }

            return false;

        }
    }
}
