/*
 * Keeps the page form in session as a dictionary from input control to submitted value. Controls
 * are registered only on a non-postback request. On postbacks BaseMasterPage calls FillValues,
 * which rebuilds the dictionary from the posted values read by each control's UniqueID. Lookups
 * search by control ID, and GenerateForm hands the dictionary to FormGenerator.
 */
using System.Collections.Generic;
using System.Web.UI;
using GarteDor.Frame.Common.Helpers.Data;
using System.Web;

namespace GarteDor.Layers.Application.UITools
{
    public class FormManager
    {
        public static Dictionary<Control, string> Form
        {
            get
            {
                return SessionHelper.Get<Dictionary<Control, string>>("PageForm");
            }
            set
            {
                SessionHelper.Add("PageForm", value);
            }
        }

        public static void Add(Control input, string value)
        {
            // On postback the form already holds the first-load controls, so skipping keeps it at
            // that set instead of adding new instances.
            if (!SiteManager.isPostBack)
                Form.Add(input, value);
        }

        public static void Add(Control input)
        {
            Add(input, string.Empty);
        }

        public static Control GetInput(string ID) 
        {
            foreach (KeyValuePair<Control, string> input in Form)
                if (input.Key.ID == ID)
                    return input.Key;

            // A missing ID yields a new empty Control rather than null, just as GetValue yields
            // string.Empty.
            return new Control();
        }

        public static string GetValue(string ID)
        {
            foreach (KeyValuePair<Control, string> input in Form)
                if (input.Key.ID == ID)
                    return input.Value;

            return string.Empty;
        }

        public static Control GetInput(Control input)
        {
            return GetInput(input.ID);
        }

        public static string GetValue(Control input)
        {
            return GetValue(input.ID);
        }
        
        public static void FillValues()
        {
            Dictionary<Control, string> form = new Dictionary<Control, string>();

            foreach (KeyValuePair<Control, string> item in Form)
                if (!string.IsNullOrEmpty(HttpContext.Current.Request.Form[item.Key.UniqueID]))
                    form.Add(item.Key, HttpContext.Current.Request.Form[item.Key.UniqueID]);
                else
                    form.Add(item.Key, string.Empty);

            Form = form;
        }

        public static Control GenerateForm(bool showLabel)
        {
            return FormGenerator.Generate(Form, showLabel);
        }
    }
}
