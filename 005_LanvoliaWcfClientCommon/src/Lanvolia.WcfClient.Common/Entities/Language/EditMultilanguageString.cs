/*
 * Holds a MultilanguageString for editing. The Text getter replaces a null value with a new empty
 * instance, so readers never get null.
 */
using Lanvolia.Common;



namespace Lanvolia.WcfClient.Common.Entities.Language
{
    public class EditMultilanguageString
    {
        public EditMultilanguageString(MultilanguageString mls)
        {
            Text = mls;
        }

        public EditMultilanguageString()
        {
            Text = new MultilanguageString();
        }

        private MultilanguageString _text;

        public MultilanguageString Text
        {
            get
            {
                // This covers both construction with null and a later assignment of null.
                if (_text == null)
                {
                    _text = new MultilanguageString();
                }

                return _text;
            }
            set
            {
                _text = value;
            }
        }
      
    }
}
