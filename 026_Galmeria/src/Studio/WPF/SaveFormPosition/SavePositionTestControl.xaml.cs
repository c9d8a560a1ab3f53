namespace Galmeria.Studio.WPF.SaveFormPosition
{
    /// <summary>
    /// Логика взаимодействия для SavePositionTestControl.xaml
    /// </summary>
    public partial class SavePositionTestControl
    {
        /// <summary>
        /// Holds no content; its constructor only loads the empty grid layout.
        /// </summary>
        public SavePositionTestControl()
        {
            InitializeComponent();
        }
    }
}
