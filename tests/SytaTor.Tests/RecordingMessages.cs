/*
 * Implements IMessageService without any UI. Errors, plain messages and warnings are all appended
 * to Errors, and yes/no questions and custom messages to Questions. AskQuestion returns the Answer
 * field, which is false unless a test sets it; a custom message returns the cancel index it was
 * given.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Devart.Shell;

namespace SytaTor.Tests
{
    /// <summary>
    /// The shell's message service for tests: records the errors and messages, and answers each
    /// question with its cancel button.
    /// </summary>
    public sealed class RecordingMessages : IMessageService
    {
        public readonly List<string> Errors = new List<string>(), Questions = new List<string>();

        public void ShowError(IWin32Window owner, string message)
        {
            Errors.Add(message);
        }

        /// <summary>
        /// The format is applied before recording, so Errors holds the final text.
        /// </summary>
        public void ShowError(IWin32Window owner, string format, params object[] args) => Errors.Add(string.Format(format, args));

        /// <summary>The answer to every yes/no question.</summary>
        public bool Answer;

        public bool AskQuestion(IWin32Window owner, string message)
        {
            Questions.Add(message);
            return Answer;
        }

        public string DefaultCaption => null;

        /// <summary>
        /// Messages and warnings also go to Errors, so Errors holds every text that is not a
        /// question.
        /// </summary>
        public void ShowMessage(IWin32Window owner, string message, string caption) => Errors.Add(message);

        public void ShowWarning(IWin32Window owner, string message) => Errors.Add(message);

        /// <summary>
        /// Forwards with a null help keyword, so both overloads record and answer the same way.
        /// </summary>
        public int ShowCustomMessage(IWin32Window owner, string message, string caption, string[] buttons, int defaultButton, int cancelButton, MessageBoxIcon icon) => ShowCustomMessage(owner, message, caption, null, buttons, defaultButton, cancelButton, icon);

        public int ShowCustomMessage(IWin32Window owner, string message, string caption, string helpKeyword, string[] buttons, int defaultButton, int cancelButton, MessageBoxIcon icon)
        {
            Questions.Add(message);
            // Returns the caller's cancel index whatever defaultButton is.
            return cancelButton;
        }
    }
}
