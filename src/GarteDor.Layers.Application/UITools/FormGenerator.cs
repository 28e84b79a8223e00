/*
 * Builds an HTML table with one row per control in the form dictionary, in the dictionary's
 * enumeration order. The dictionary's string values are not used here.
 */
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace GarteDor.Layers.Application.UITools
{
    public class FormGenerator
    {
        public static Control Generate(Dictionary<Control, string> form, bool showLabel)
        {
            HtmlTable formTable = new HtmlTable();

            foreach (KeyValuePair<Control, string> input in form)
            {
                HtmlTableRow tableRow = new HtmlTableRow();

                if (showLabel)
                {
                    HtmlTableCell labelCell = new HtmlTableCell();
                    // The label shows the control's ID, not any caption text.
                    labelCell.InnerText = input.Key.ID;
                    tableRow.Cells.Add(labelCell);
                }

                HtmlTableCell cell = new HtmlTableCell();
                // Adding the control here makes this cell its parent, so the control renders
                // inside this table.
                cell.Controls.Add(input.Key);
                tableRow.Cells.Add(cell);
                
                formTable.Rows.Add(tableRow);
            }
            
            return formTable;
        }
    }
}
