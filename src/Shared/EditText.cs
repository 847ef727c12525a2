using UIKit;

namespace Shared
{
    /// <summary>
    /// A text field.
    /// </summary>
    public class EditText : View
    {
        /// <summary>
        /// The text field that last took the focus.
        /// </summary>
        public static EditText Instance;

        public EditText()
        {
            uiView = new UITextField();
        }

        /// <summary>
        /// True brings up the keyboard for this field; false puts it away.
        /// </summary>
        public bool Foucs
        {
            get
            {
                return uiView.IsFirstResponder;
            }
            set
            {
                if (value)
                {
                    uiView.BecomeFirstResponder();
                    Instance = this;
                }
                else
                {
                    uiView.ResignFirstResponder();
                }
            }
        }
    }
}
