/*
 * Lets code reach the most recently built PopupForm through static members. DropCall hides the
 * popup by setting Opacity to 0 and asks CTIClient to drop the call. SetControlPropertyThreadSafe
 * sets a property by name through reflection, re-invoking itself on the control's UI thread when
 * needed.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

namespace Click2Pop8x8
{
    class PopupFormInstance
    {
        private delegate void SetControlPropertyThreadSafeDelegate(Control control, string propertyName, object propertyValue);
        static PopupForm popupForm;
        public PopupFormInstance(PopupForm popup)
        {
            popupForm = popup;
        }


        public static string DropCall(string callId)
        {
            try
            {
                SetControlPropertyThreadSafe(popupForm, "Opacity", 0);
                // An existing c2dCallId is kept, and callId is used only when the stored one is
                // empty.
                if (CTIClient.Instance.c2dCallId == "")
                {
                    CTIClient.Instance.c2dCallId = callId;
                }
                CTIClient.Instance.DropCall(false);
                return "Dropped";
            }
            catch (Exception)
            {
                // Any failure, including a call made before any PopupForm exists, is reported as
                // this text instead of an exception.
                return "Error Occured";
            }
        }

        public static void SetControlPropertyThreadSafe(Control control, string propertyName, object propertyValue)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new SetControlPropertyThreadSafeDelegate(SetControlPropertyThreadSafe), new object[] { control, propertyName, propertyValue });
            }
            else
            {
                control.GetType().InvokeMember(propertyName, BindingFlags.SetProperty, null, control, new object[] { propertyValue });
            }
        }

    }
}
