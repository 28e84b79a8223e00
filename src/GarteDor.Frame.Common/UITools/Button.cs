/*
 * A plain subclass of the Web Forms button adding no behaviour.
 */
using System.Web;
using System.Web.UI;
using System.Web.Security;

namespace GarteDor.Frame.Common.UITools
{
    public class Button : System.Web.UI.WebControls.Button
    {
        public Button()
        {
        }
    }
}
