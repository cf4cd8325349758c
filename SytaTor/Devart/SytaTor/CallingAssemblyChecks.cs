/*
 * Compares the public key token of the calling assembly with two fixed tokens and reports whether
 * either one matches byte for byte. If neither matches, it opens the trial form on a new thread
 * and returns false at once, without waiting for the form to close.
 */
using System.Reflection;
using System.Threading;
using Microsoft.Win32;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.Shell.Studio;
using Devart.SytaTor;

namespace Devart.SytaTor
{
    internal static class CallingAssemblyChecks
    {
        internal static bool Check(Assembly callingAssembly, IProductInfo productInfo)
        {
            byte[] trialKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x01 };
            byte[] standardKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x02 };
            byte[] callKey = callingAssembly.GetName().GetPublicKeyToken();
            bool standardMatches = false;
            bool trialMatches = false;
            // A match starts as true only when the lengths are equal. The first differing byte
            // clears it, so a token of another length fails without any byte comparison.
            standardMatches = callKey.Length == standardKey.Length;
            if (standardMatches)
            {
                for (int i = 0; i < callKey.Length; i++)
                {
                    if (callKey[i] != standardKey[i])
                    {
                        standardMatches = false;
                        break;
                    }
                }
            }
            trialMatches = callKey.Length == trialKey.Length;
            if (trialMatches)
            {
                for (int i = 0; i < callKey.Length; i++)
                {
                    if (callKey[i] != trialKey[i])
                    {
                        trialMatches = false;
                        break;
                    }
                }
            }

            // The form appears only when both comparisons fail. A match on either token is enough
            // to return true.
            if (!trialMatches && !standardMatches)
            {
                Thread t = new Thread(delegate()
                {
                    TrialForm.Show(productInfo, 0, 0);
                });
                // As a foreground thread, it keeps the process running while the form is open,
                // even after the caller's own threads finish.
                t.IsBackground = false;
                t.Start();
                return false;
            }

            return true;
        }
    }
}
