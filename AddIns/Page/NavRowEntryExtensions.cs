/*
 * Builds a text position for a NAV row from its key fields, one "FieldN=0(value)" entry per key
 * field, joined by commas.
 */
using Microsoft.Dynamics.Nav.Client.DataBinder;
using System;

namespace Dalrodex.DocumentCapture.Dynamics.Nav.Page
{
    public static class NavRowEntryExtensions
    {
        public static string GetPosition(this NavRowEntry navRowEntry)
        {
            string key = "";
            var navRowEntryDebugView = new NavRowEntryDebugView(navRowEntry);

            foreach (FieldInfo field in navRowEntryDebugView.Keys)
            {
                // GUID values are wrapped in braces. For example, key fields 1 = "A1" and 2 =
                // 10000 give "Field1=0(A1),Field2=0(10000)". A row with no key fields gives an
                // empty string.
                if (field.FieldType == "GUID")
                {
                    key += string.Format("Field{0}=0({{{1}}}),", field.FieldNo, field.FieldValue);
                }
                else
                    key += string.Format("Field{0}=0({1}),", field.FieldNo, field.FieldValue);
            }

            return key.TrimEnd(new char[] { ',' });
        }
    }
}
