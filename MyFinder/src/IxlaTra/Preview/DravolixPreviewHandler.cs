using System;
using System.Windows.Forms;

namespace IxlaTra.Preview
{
    /// <summary>
    /// Hôte des gestionnaires d'aperçu du shell (IPreviewHandler, COM). Aucun gestionnaire ne peut
    /// être chargé ici : AttachPreview répond false et l'appelant affiche sa miniature.
    /// </summary>
    public class DravolixPreviewHandler : IDisposable
    {
        public DravolixPreviewHandler()
        {
        }

        /// <summary>
        /// Affiche l'aperçu de file dans host; false si aucun gestionnaire ne l'a pris.
        /// </summary>
        public bool AttachPreview(System.Windows.Forms.Control host, string file)
        {
            return false;
        }

        /// <summary>Décharge l'aperçu affiché</summary>
        public void Unload()
        {
        }

        public void Dispose()
        {
            Unload();
        }
    }
}
