/*
 * Application menu strip that adds only a components container to MenuStripEx and releases it on
 * dispose.
 */
using System.Windows.Forms;
using System.ComponentModel;
using BraneRix.UI.Forms;

namespace BraneRix.Viewer {
    #region AppMenu
    public class AppMenu : MenuStripEx {
        #region DesignerMethods
        private System.ComponentModel.IContainer components;

        public AppMenu() {
            InitializeComponent();
        }
        /// <summary>
        /// The container is disposed only on an explicit dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
    #endregion
}
