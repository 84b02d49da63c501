/*
 * Holds one FTP connection's settings in public fields; strings start empty, flags false, and the
 * port is kept as text.
 */
namespace MyFinder
{
    public class CParamFtp
    {
        public string nom = "";
        public string serveur = "";
        public string login = "";
        public string motdepasse = "";
        public string motdepassetemp = "";
        public bool enableSSL = false;
        public bool modePassif = false;
        public string path = "";
        public string port = "";
    }
}
