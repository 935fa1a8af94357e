using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Configuration.Install;

namespace AntiBotnetAddonIE
{
    [RunInstaller(true)]
    public class FuncionInstalador : Installer
    {
        private System.ComponentModel.IContainer components;

        public FuncionInstalador()
        {
            this.InitializeComponent();
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand)]
        public override void Uninstall(IDictionary savedState)
        {
            try
            {
                // The data folder is built for the current user; its profile part is swapped below
                // to reach every other profile.
                String rutaConfPath = GestorConfiguracion.RutaDirectorioFicheros();
                String rutaEscritorio = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                // The desktop's parent is taken as the current user's profile folder; this is the
                // substring replaced in the data path.
                String indicadorRutaEscritorio = System.IO.Directory.GetParent(rutaEscritorio).FullName;  //ruta del perfil del usuario actual
                String rutaUserDocuments = System.IO.Directory.GetParent(rutaEscritorio).FullName;
                // One level above the profile is the folder holding all profiles, whose subfolders
                // are treated as user profiles.
                rutaUserDocuments = System.IO.Directory.GetParent(rutaUserDocuments).FullName;
                String[] directorios = System.IO.Directory.GetDirectories(rutaUserDocuments); // perfiles de usuario
                String rutaPath;

                foreach (String di in directorios)
                {
                    //sustituyo el perfil del usuario actual por el de cada usuario
                    rutaPath = rutaConfPath.Replace(indicadorRutaEscritorio, di);
                    //borro sus ficheros
                    BorradoDirectorioFicheros(rutaPath);
                }
            }
            catch (Exception)
            {
            }
            // Always reached, so the base uninstall runs whether or not the data folders were
            // removed.
            base.Uninstall(savedState);
        }

        private void BorradoDirectorioFicheros(String directorioFicheros)
        {
            if (System.IO.Directory.Exists(directorioFicheros))
            {
                String[] files = System.IO.Directory.GetFiles(directorioFicheros);
                foreach (String fA in files)
                    System.IO.File.Delete(fA);
                // Recursive delete also removes subfolders, which the file loop above does not
                // touch.
                System.IO.Directory.Delete(directorioFicheros, true);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }

    
}
