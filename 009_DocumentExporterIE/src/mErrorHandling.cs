/*
 * Shows an information message box built from the given error description, number, line and
 * routine name, plus the current Err source. tmpErl_ records the step reached. Any failure while
 * building or showing the message is recorded with that step and then cleared, so the call never
 * throws to its caller.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;

namespace DocumentExporterIE {
    [StandardModule]
    internal sealed class mErrorHandling {
        public static void subGlobalErrorHandler(string strErrorDescription, long intErrorNumber, int intErrorLine, string strSubRoutine) {
            // Step marker that the catch passes to SetProjectError as the line number; for
            // example, it is 100 if MsgBox itself fails.
            int tmpErl_ = 10;
            string strMessage;
            ProjectData.ClearProjectError();
            try
            {
                checked {
                    tmpErl_ = 40;
                    strMessage = "IE version: ";
                    tmpErl_ = 50;
                    strMessage += "At Line: " + Conversions.ToString(intErrorLine) + "\r\n";
                    tmpErl_ = 60;
                    strMessage += "In Function: " + strSubRoutine + "\r\n";
                    tmpErl_ = 70;
                    strMessage += "Source: " + Information.Err().Source + "\r\n";
                    tmpErl_ = 80;
                    strMessage += "Exception Number: " + Conversions.ToString(intErrorNumber) + "\r\n";
                    tmpErl_ = 90;
                    strMessage += "Exception Description: " + strErrorDescription + "\r\n";
                    tmpErl_ = 100;
                    Interaction.MsgBox(strMessage, MsgBoxStyle.Information, "Document Exporter for Internet Explorer");
                }
            }
            catch (Exception ex)
            {
                // Records the failure with the step number, then clears Err and the project error,
                // so the exception goes no further.
                ProjectData.SetProjectError(ex, Conversions.ToInteger(Conversion.Int(tmpErl_)));
                tmpErl_ = 240;
                Information.Err().Clear();
                ProjectData.ClearProjectError();
            }
        }
    }
}
