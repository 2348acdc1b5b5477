/*
 * Holds one preview line, its Id and Text. Each setter skips unchanged values, comparing Text
 * ordinally, and otherwise raises OnPropertyChanged with the old and new values.
 */
namespace BeltaFen.Desktop.Views.Script.Preview
{
    internal class ScriptPreviewLineModel : ModelBase
    {
        private int idField;
        private string textField;

        public ScriptPreviewLineModel()
        {
        }

        public int Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                if ((this.idField == value))
                {
                    return;
                }
                int old = this.Id;
                this.idField = value;
                this.OnPropertyChanged(nameof(Id), old, Id);
            }
        }

        public string Text
        {
            get
            {
                return this.textField;
            }
            set
            {
                if ((string.Equals(this.textField, value, System.StringComparison.Ordinal)))
                {
                    return;
                }
                object old = this.Text;
                this.textField = value;
                this.OnPropertyChanged(nameof(Text), old, Text);
            }
        }
    }
}
