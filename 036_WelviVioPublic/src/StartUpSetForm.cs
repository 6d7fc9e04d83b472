/*
 * Startup dialog that lists installed Revit products and the three licensing modes and preselects
 * both from saved settings. On OK it matches the combo boxes' display text back to a product and a
 * mode, and writes them through Helper before closing.
 */
using System;
using System.Windows.Forms;

namespace WelviVio.Public
{
    public partial class StartUpSetForm : Form
    {
        public StartUpSetForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Product to save. Load presets it to a Revit 2014 install as a fallback, and OK
        /// overwrites it when a name matches.
        /// </summary>
        Autodesk.RevitAddIns.RevitProduct m_CurSelProduct = null;
        /// <summary>
        /// Mode to save. It keeps its previous value when the combo text matches no mode.
        /// </summary>
        EncryptType m_Type = EncryptType.Trial;
        private void MainForm_Load(object sender, EventArgs e)
        {
            CenterToScreen();

            var products = Helper.GetRevitProducts(Autodesk.RevitAddIns.ProductType.Revit);
            foreach (var product in products)
            {
                this.comboBoxRevitType.Items.Add(product.Name);
            }

            comboBoxEncryptionType.Items.Add(Helper.ToString(EncryptType.Trial));
            comboBoxEncryptionType.Items.Add(Helper.ToString(EncryptType.Standalone));
            comboBoxEncryptionType.Items.Add(Helper.ToString(EncryptType.Network));

            foreach (var product in products)
            {
                // If several Revit 2014 products exist, the last one in the list wins.
                if (product.Version == Autodesk.RevitAddIns.RevitVersion.Revit2014)
                {
                    m_CurSelProduct = product;
                }
            }

            comboBoxRevitType.Text = Helper.GetPlatformName();
            // Falls back to the Revit 2014 product when restoring the saved name leaves the box
            // empty, for example on first run.
            if (comboBoxRevitType.Text == "" && m_CurSelProduct != null)
            {
                comboBoxRevitType.Text = m_CurSelProduct.Name;
            }

            comboBoxEncryptionType.Text = aboutEncryptTypeGetStringType(Helper.GetEncryptType());
            if (comboBoxEncryptionType.Text == "")
            {
                comboBoxEncryptionType.Text = Helper.ToString(EncryptType.Trial);
            }
        }

        /// <summary>
        /// Turns stored number text into display text: "2" gives the Standalone string, while "",
        /// "0" or anything else gives "", so the caller falls back to Trial.
        /// </summary>
        private String aboutEncryptTypeGetStringType(String typeInt)
        {
            String resTypeString = "";
            if (typeInt == "1")
            {
                resTypeString = Helper.ToString(EncryptType.Trial);
            }
            else if (typeInt == "2")
            {
                resTypeString = Helper.ToString(EncryptType.Standalone); 
            }
            else if (typeInt == "3")
            {
                resTypeString = Helper.ToString(EncryptType.Network);
            }

            
            return resTypeString;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (comboBoxRevitType.Text == "" || comboBoxEncryptionType.Text == "")
            {
                System.Windows.Forms.MessageBox.Show("请选择REVIT版本或者加密类型，不能为空。");
                return;
            }

            // The combo holds only names, so the same product list Load showed is read again to
            // find the RevitProduct that has the chosen name.
            var products = Helper.GetRevitProducts();
            foreach (var product in products)
            {
                if (comboBoxRevitType.Text == product.Name)
                {
                    m_CurSelProduct = product;
                }
            }

            // Compares against the same resource strings used to fill the box, so the display text
            // maps back to modes 1 to 3.
            if (comboBoxEncryptionType.Text == Helper.ToString(Helper.ToEncryptType(1)))
            {
                m_Type = EncryptType.Trial;
            }
            else if (comboBoxEncryptionType.Text == Helper.ToString(Helper.ToEncryptType(2)))
            {
                m_Type = EncryptType.Standalone;
            }
            else if (comboBoxEncryptionType.Text == Helper.ToString(Helper.ToEncryptType(3)))
            {
                m_Type = EncryptType.Network;
            }

            // Reached only when no name matched and Load found no Revit 2014 product.
            if (m_CurSelProduct == null)
            {
                throw new Exception(Properties.Resources.NoSelectRevit);
            }

            Helper.SaveStartInfo(m_CurSelProduct);
            Helper.SaveEncryptType(m_Type);

            this.Close();
        }

        private void buttonESC_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
