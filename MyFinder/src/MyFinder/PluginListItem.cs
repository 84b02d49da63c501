/*
 * A WinForms control that shows one plugin entry in a list: write-only properties push its name,
 * description, author and message into labels, while Url and ID are stored for later reads.
 * Clicking the Télécharger link raises DownloadClicked with this control and the stored url. The
 * Activer and Désactiver buttons sit at the same spot, and State makes only one of them visible.
 * Either button raises ButtonClicked with true or false, and the host decides what that means for
 * the plugin.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MyFinder
{
	public class PluginListItem : UserControl
	{
		#region Delegate & Evènement
      public delegate void CallbackLinkClicked(object sender, string url);
      private  event CallbackLinkClicked downloadClicked;
      public   event CallbackLinkClicked DownloadClicked
      {
         add { downloadClicked += value; }
         remove { downloadClicked -= value; }
      }

      public delegate void CallbackButtonClicked(object sender, bool state);
      private  event CallbackButtonClicked buttonClicked;
      public   event CallbackButtonClicked ButtonClicked
      {
         add { buttonClicked += value; }
         remove { buttonClicked -= value; }
      }
      #endregion
      #region Propriétés
      public string Nom
      {
         set { lbNom.Text = value; }
      }

      public string Description
      {
         set { lbDescription.Text = value; }
      }

      public string Message
      {
         set { lbMessage.Text= value; }
      }

      public string Auteur
      {
         set { lbAuteur.Text = value; }
      }

      /// <summary>
      /// Defaults to an empty string, so DownloadClicked handlers receive "" until Url is assigned.
      /// </summary>
      private string url = "";
      public string Url
      {
         get { return url; }
         set { url = value; }
      }

      private string id = "";
      public string ID
      {
         get { return id; }
         set { id = value; }
      }

      /// <summary>
      /// Gives both buttons the same visibility, so true shows them stacked at the same spot; set
      /// State afterwards to leave only one showing.
      /// </summary>
      public bool StateVisible
      {
         set { btDesactive.Visible = 
                  btActive.Visible = value; }
      }

      /// <summary>
      /// btActive and btDesactive share location (312, 24), so the two branches keep exactly one
      /// visible: true shows Activer, false shows Désactiver.
      /// </summary>
      public bool State
      {
         set { if (value)
               {
                  btActive.Visible     = true;
                  btDesactive.Visible = false;
               }
               else
               {
                  btDesactive.Visible  = true;
                  btActive.Visible     = false;
               }
         }
      }

      public bool ActivateLink
      {
         set { lbTelecharger.Enabled = value; }
      }
      public bool LinkVisible
      {
         set { lbTelecharger.Visible = value; }
      }
      #endregion
      #region Fonctions internes
		public PluginListItem()
		{
			// Cet appel est requis par le Concepteur Windows Form.
			InitializeComponent();
		}

      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.Label lbNom;
      private System.Windows.Forms.LinkLabel lbTelecharger;
      private System.Windows.Forms.Label lbDescription;
      private System.Windows.Forms.Label lbAuteur;
      private System.Windows.Forms.Label lbMessage;
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
      private void InitializeComponent()
      {
         this.lbNom = new System.Windows.Forms.Label();
         this.lbTelecharger = new System.Windows.Forms.LinkLabel();
         this.lbDescription = new System.Windows.Forms.Label();
         this.lbAuteur = new System.Windows.Forms.Label();
         this.lbMessage = new System.Windows.Forms.Label();
         this.btActive = new System.Windows.Forms.Button();
         this.btDesactive = new System.Windows.Forms.Button();
         this.SuspendLayout();
         // 
         // lbNom
         // 
         this.lbNom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.lbNom.BackColor = System.Drawing.Color.Transparent;
         this.lbNom.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
         this.lbNom.ForeColor = System.Drawing.Color.RoyalBlue;
         this.lbNom.Location = new System.Drawing.Point(4, 4);
         this.lbNom.Name = "lbNom";
         this.lbNom.Size = new System.Drawing.Size(302, 20);
         this.lbNom.TabIndex = 0;
         this.lbNom.Text = "Nom";
         // 
         // lbTelecharger
         // 
         this.lbTelecharger.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));

         this.lbTelecharger.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

         this.lbTelecharger.Location = new System.Drawing.Point(312, 28);
         this.lbTelecharger.Name = "lbTelecharger";
         this.lbTelecharger.Size = new System.Drawing.Size(104, 16);
         this.lbTelecharger.TabIndex = 1;
         this.lbTelecharger.TabStop = true;
         this.lbTelecharger.Text = "Télécharger";
         this.lbTelecharger.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         this.lbTelecharger.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbTelecharger_LinkClicked);
         // 
         // lbDescription
         // 
         this.lbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.lbDescription.BackColor = System.Drawing.Color.Transparent;
         this.lbDescription.Location = new System.Drawing.Point(4, 28);
         this.lbDescription.Name = "lbDescription";
         this.lbDescription.Size = new System.Drawing.Size(302, 16);
         this.lbDescription.TabIndex = 2;
         this.lbDescription.Text = "Description";
         // 
         // lbAuteur
         // 
         this.lbAuteur.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.lbAuteur.BackColor = System.Drawing.Color.Transparent;
         this.lbAuteur.Location = new System.Drawing.Point(312, 4);
         this.lbAuteur.Name = "lbAuteur";
         this.lbAuteur.Size = new System.Drawing.Size(104, 20);
         this.lbAuteur.TabIndex = 3;
         // 
         // lbMessage
         // 
         this.lbMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.lbMessage.BackColor = System.Drawing.Color.Transparent;
         this.lbMessage.Location = new System.Drawing.Point(312, 48);
         this.lbMessage.Name = "lbMessage";
         this.lbMessage.Size = new System.Drawing.Size(104, 20);
         this.lbMessage.TabIndex = 4;
         // 
         // btActive
         // 
         this.btActive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.btActive.Image = global::MyFinder.Properties.Resources.reprendre;
         this.btActive.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this.btActive.Location = new System.Drawing.Point(312, 24);
         this.btActive.Name = "btActive";
         this.btActive.Size = new System.Drawing.Size(100, 20);
         this.btActive.TabIndex = 5;
         this.btActive.Text = "Activer";
         this.btActive.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         this.btActive.UseVisualStyleBackColor = true;
         this.btActive.Click += new System.EventHandler(this.btActive_Click);
         // 
         // btDesactive
         // 
         this.btDesactive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.btDesactive.Image = global::MyFinder.Properties.Resources.arreter;
         this.btDesactive.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this.btDesactive.Location = new System.Drawing.Point(312, 24);
         this.btDesactive.Name = "btDesactive";
         this.btDesactive.Size = new System.Drawing.Size(100, 20);
         this.btDesactive.TabIndex = 6;
         this.btDesactive.Text = "Désactiver";
         this.btDesactive.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         this.btDesactive.UseVisualStyleBackColor = true;
         this.btDesactive.Click += new System.EventHandler(this.btDesactive_Click);
         // 
         // PluginListItem
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.BackColor = System.Drawing.Color.White;
         this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.Controls.Add(this.lbMessage);
         this.Controls.Add(this.lbAuteur);
         this.Controls.Add(this.lbNom);
         this.Controls.Add(this.lbDescription);
         this.Controls.Add(this.lbTelecharger);
         this.Controls.Add(this.btDesactive);
         this.Controls.Add(this.btActive);
         this.Name = "PluginListItem";
         this.Size = new System.Drawing.Size(415, 71);
         this.ResumeLayout(false);
      }
		#endregion

      /// <summary>
      /// Sends this control and the url held at the moment of the click, not the value at the time
      /// the handler was attached.
      /// </summary>
      private void lbTelecharger_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
      {
         if (downloadClicked != null)
            downloadClicked(this, url);
      }
      private System.Windows.Forms.Button btActive;
      private System.Windows.Forms.Button btDesactive;

      /// <summary>
      /// Reports false for Désactiver, and btActive_Click reports true, so handlers learn which
      /// button was pressed; neither click changes State itself.
      /// </summary>
      private void btDesactive_Click(object sender, System.EventArgs e)
      {
         if (buttonClicked != null)
            buttonClicked(this, false);
      }

      private void btActive_Click(object sender, System.EventArgs e)
      {
         if (buttonClicked != null)
            buttonClicked(this, true);
      }
   }
}
