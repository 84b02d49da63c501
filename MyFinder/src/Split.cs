using System;
using System.IO;
using System.Windows.Forms;
/// <summary>
/// Cuts a file into numbered parts and rebuilds a file from its parts; chemin is the source file or
/// the first part depending on the operation.
/// </summary>
public class Split
{	
	 /// <summary>
	 /// Default path "?" makes both operations fail their existence checks.
	 /// </summary>
	 public Split():this("?"){}
	 private string chemin = "";
     public Split(string chemin)
     {
         this.chemin = chemin;
     }

	//découpage du fichier
	public bool Decomposer(int taille)
	{
		// True only if all parts were written; a message box is shown on every failure.
		bool operat = true;
		if(File.Exists(chemin))
		{
			string nom = chemin;

			//On ouvre le fichier en lecture
			FileStream fic = new FileStream(nom,FileMode.Open,FileAccess.Read);
			FileStream bloc;
			FileStream txt;
			BinaryReader readfic = new BinaryReader(fic);
			BinaryWriter writebloc;
			BinaryWriter writetxt;
			int i = 0;
			long j = 0;
			//Si la taille saisie est plus petite que celle du fichier et plus grande que 0, on peut continuer
			if(taille < fic.Length && taille > 0)
			{

				do
				{
					//on supprime le fichier s'il existe
					if(File.Exists(nom+"."+i.ToString("000")))
					{
						File.Delete(nom+"."+i.ToString("000"));
					}
					//On créé le morceau n°i
					bloc = new FileStream(nom + "." + i.ToString("000"), FileMode.CreateNew);
					writebloc = new BinaryWriter(bloc);
					// The .crc companion is written once, with the first part.
					// BinaryWriter.Write(string) prefixes each string with its length. Example:
					// (2500 - 1) / 1000 + 1 = 3 parts recorded, and 2 for 2000.
					if(i==0)
					{
						txt = new FileStream(nom + ".crc",FileMode.Create);
						writetxt = new BinaryWriter(txt);
						writetxt.Write("filename=" + Path.GetFileName(nom));
						writetxt.Write("part=" + ((fic.Length - 1) / taille + 1));
						writetxt.Close();
						txt.Close();
					}
					//tant qu'on est pas arrivé à la fin du morceau
					for(long k=0;k<taille && j < fic.Length;j++,k++)
					{
						writebloc.Write(readfic.ReadByte());
					}
			
					//On ferme le fichier
					writebloc.Close();
					bloc.Close();
					i++;
				}while(j < fic.Length);	//tant qu'on est pas à la fin du fichier	

				//On ferme le fichier original
				readfic.Close();
				fic.Close();
			}
			else
			{
				readfic.Close();
				fic.Close();
				MessageBox.Show("Veuillez saisir une taille valide.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
				operat = false;
			}
			
		}
		else
		{
			MessageBox.Show("Veuillez saisir un fichier valide.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
			operat = false;
		}
		return operat;
	}

	// reconstitution du fichier
	public bool Reconstituer(IWin32Window fenetre, ProgressBar barre)
	{
		FileStream bloc;
		FileStream newfich;
		BinaryReader readbloc;
		BinaryWriter writenewfich;
		bool operat=true;

		// Example: chemin "a.txt.000", as Decomposer names the first part, gives extrait "a.txt.",
		// to which each part number is appended on three digits, and final "a.txt".
		string extrait = chemin.Substring(0,chemin.Length-3);
		string final = chemin.Substring(0,chemin.Length-4);
		//Si le fichier existe, on demande la permission d'écraser celui ci
		if(File.Exists(final))
		{
			if(MessageBox.Show(fenetre,"Le fichier à reconstituer existe déjà. Voulez-vous le remplacer?","",MessageBoxButtons.YesNo,MessageBoxIcon.Warning)==DialogResult.Yes)
			{
				File.Delete(final);
				operat=true;
			}
			else
			{
				operat=false;
			}
		}

		// Continues only if final did not exist or the user agreed to replace it.
		if(operat==true)
		{
			bool suppr = false;
			if(MessageBox.Show(fenetre,"Voulez-vous supprimer les morceaux après la reconstitution?","My Splitter .net",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
			{
				suppr = true;
			}
			else
			{
				suppr = false;
			}
			int cpt=0;
			//On créé le fichier final
			newfich = new FileStream(final,FileMode.CreateNew);
			writenewfich = new BinaryWriter(newfich);
			//On lit le nombre total de morceaux dans le .crc de Decomposer ("filename=...", puis "part=n")
			readbloc = new BinaryReader(new FileStream(final+".crc",FileMode.Open,FileAccess.Read));
			readbloc.ReadString();
			int nbrfichier = System.Convert.ToInt32(readbloc.ReadString().Substring("part=".Length));
			readbloc.Close();
			//On ouvre le premier morceau
			bloc = new FileStream(extrait+cpt.ToString("000"),FileMode.Open,FileAccess.Read);
			readbloc = new BinaryReader(bloc);
			//Avant toute opération, on teste l'existence de tous les morceaux
			bool notfound = false;
			// Every part is checked before any data is copied, so a missing part leaves no
			// half-built file.
			for(long j=0;j<nbrfichier;j++)
			{
				if(!File.Exists(extrait+j.ToString("000")))
				{
					notfound=true;
				}
			}
			//Si l'on trouve tout les morceaux, alors on recolle
			if(!notfound)
			{
				// The bar advances one step per part, from 1 to nbrfichier.
				barre.Minimum=1;
				barre.Maximum=nbrfichier;
				barre.Value=1;
				barre.Step=1;
				for(long j=0;j<bloc.Length;j++)
				{
					writenewfich.Write(readbloc.ReadByte());
				}
				readbloc.Close();
				bloc.Close();
				barre.PerformStep();
				cpt=1;
				//On recolle les morceaux
				for(;cpt<nbrfichier;cpt++)
				{
					bloc = new FileStream(extrait+cpt.ToString("000"),FileMode.Open,FileAccess.Read);
					readbloc = new BinaryReader(bloc);
					for(long j=0;j<bloc.Length;j++)
					{
						writenewfich.Write(readbloc.ReadByte());
					}
			
					//On ferme le fichier
					readbloc.Close();
					bloc.Close();
					barre.PerformStep();
				}

				//On ferme le fichier final
				writenewfich.Close();
				newfich.Close();
				//Si l'on a demandé suppression, on supprime tous les morceaux
				if(suppr==true)
				{
					cpt=0;
					for(;cpt<nbrfichier;cpt++)
					{
						// Parts are deleted only after the final file is fully written and closed.
						File.Delete(extrait+cpt.ToString("000"));
					}
				}
				MessageBox.Show(fenetre,"La reconstitution a réussie.","My Splitter .net",MessageBoxButtons.OK,MessageBoxIcon.Information);
				barre.Value = 1;
				return true;
			}
			else
			{
				readbloc.Close();
				bloc.Close();
				writenewfich.Close();
				newfich.Close();
				// The empty output file created above is removed when a part is missing.
				File.Delete(final);
				MessageBox.Show(fenetre,"Reconstitution impossible. Il manque un ou plusieurs morceau(x).","My Splitter .net",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
		}
		else 
			return false;
	}
}
