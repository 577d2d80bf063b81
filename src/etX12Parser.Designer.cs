namespace Lanrera
{
    using System.ComponentModel;

    partial class etX12Parser
    {
        private IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
