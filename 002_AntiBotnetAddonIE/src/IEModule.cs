using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using System.Runtime.InteropServices;
using ObroVik.IE;
using SHDocVw;
using NotificationWindow;
using AntiBotnetAddonIE.Forms;
using AntiBotnetAddonIE.Resources;

namespace AntiBotnetAddonIE
{
	/// <summary>
	/// Módulo que encapsula el comportamiento del AddOn de la suite contra BotNets 
	/// para el navegador Internet Explorer.
	/// </summary>
	[Guid("C54FFEAD-E9F1-441C-9CEB-2946F5037080")]
	[ComVisible(true)]
	public class IEModule : ADXIEModule
	{
		#region ** imports and registration **
		[ComRegisterFunction()]
		public static void RegisterIEModule(Type t)
		{
			ADXIEModule.RegisterIEModuleInternal(t);
		}

		[ComUnregisterFunction()]
		public static void UnregisterIEModule(Type t)
		{
			ADXIEModule.UnregisterIEModuleInternal(t);
		}
		#endregion

		// Objeto para controlar la sincronizacion de acceso a los datos compartidos entre las diferentes instancias de AddOn IE
		private Mutex mutex = new Mutex(false, ConstantesTextos.MUTEX_MODULO);

		// Formulario gúia de la pagina de chequeo
		// Utilizado para la activación multiinstancia
		public FormularioPrincipal formularioPrincipal;

		// Popup de aviso de amenaza detectada
		// Utilizado para la activación en cualquier página
		private PopupNotifier poupNotificaAmenaza;

		// Comando del menú de herramientas que muestra el formulario principal
		private ObroVik.IE.ADXIECommandItem adxieComandoInicial;

		public IEModule()
		{
			InitializeComponent();
		}

		public IEModule(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);

			InitializeComponent();
		}


		//Required by Designer
		private System.ComponentModel.IContainer components;

		//NOTE: The following procedure is required by Windows.Forms Designer
		//It can be modified using Windows.Forms Designer.  
		//Do not modify it using the code editor.
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IEModule));
			this.adxieComandoInicial = new ObroVik.IE.ADXIECommandItem(this.components);
			this.poupNotificaAmenaza = new PopupNotifier();
			// 
			// adxieComandoInicial
			// 
			resources.ApplyResources(this.adxieComandoInicial, "adxieComandoInicial");
			this.adxieComandoInicial.CommandGuid = "{63888AF2-3137-4A74-BD19-0B96A8F9B5D5}";
			this.adxieComandoInicial.ShowInMenu = ObroVik.IE.ADXIECommandMenuType.OBDELIXMenuTools;
			// 
			// poupNotificaAmenaza
			// 
			this.poupNotificaAmenaza.AnimationDuration = 500;
			this.poupNotificaAmenaza.BodyColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(126)))), ((int)(((byte)(46)))));
			this.poupNotificaAmenaza.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(126)))), ((int)(((byte)(46)))));
			this.poupNotificaAmenaza.ButtonBorderColor = System.Drawing.Color.Transparent;
			this.poupNotificaAmenaza.ButtonHoverColor = System.Drawing.Color.Transparent;
			this.poupNotificaAmenaza.ContentColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(55)))), ((int)(((byte)(55)))));
			this.poupNotificaAmenaza.ContentFont = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.poupNotificaAmenaza.ContentHoverColor = System.Drawing.Color.Blue;
			this.poupNotificaAmenaza.ContentPadding = new System.Windows.Forms.Padding(4);
			this.poupNotificaAmenaza.ContentText = "Pulse aquí para mostrar como prevenir las amenazas en su equipo";
			this.poupNotificaAmenaza.Delay = 300000;
			this.poupNotificaAmenaza.GradientPower = 500;
			this.poupNotificaAmenaza.HeaderColor = System.Drawing.Color.Transparent;
			this.poupNotificaAmenaza.HeaderHeight = 1;
			this.poupNotificaAmenaza.Image = Icons.application_icon_48;
			this.poupNotificaAmenaza.ImagePadding = new System.Windows.Forms.Padding(8);
			this.poupNotificaAmenaza.OptionsMenu = null;
			this.poupNotificaAmenaza.Scroll = false;
			this.poupNotificaAmenaza.ShowGrip = false;
			this.poupNotificaAmenaza.Size = new System.Drawing.Size(360, 80);
			this.poupNotificaAmenaza.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(55)))), ((int)(((byte)(55)))));
			this.poupNotificaAmenaza.TitleFont = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.poupNotificaAmenaza.TitlePadding = new System.Windows.Forms.Padding(4);
			this.poupNotificaAmenaza.TitleText = "¡Se ha detectado una amenaza!";
			this.poupNotificaAmenaza.Click += new System.EventHandler(this.PoupNotificaAmenazaClick);
			// 
			// IEModule
			// 
			this.Commands.Add(this.adxieComandoInicial);
			this.LoadInMainProcess = false;
			resources.ApplyResources(this, "$this");
			this.OnConnect += new ObroVik.IE.ADXIEConnect_EventHandler(this.IEModule_OnConnect);
			this.OnDisconnect += new System.EventHandler(this.IEModule_OnDisconnect);
			this.OnQuit += new ObroVik.IE.ADXIEQuit_EventHandler(this.IEModule_OnQuit);
			this.OnSendMessage += new ObroVik.IE.ADXIESendMessage_EventHandler(this.IEModule_OnSendMessage);
		}

		public override System.ComponentModel.IContainer GetContainer()
		{
			if (components == null)
				components = new System.ComponentModel.Container();
			return components;
		}

		#region Custom Context Menu Commands collection
		[ComVisible(true)]
		public class IECustomContextMenuCommands : ObroVik.IE.ADXIEModule.ADXIEContextMenuCommandDispatcher
		{
			public IECustomContextMenuCommands()
			{
			}
		}
		#endregion

		#region Custom Commands collection
		[ComVisible(true)]
		public class IECustomCommands : ObroVik.IE.ADXIEModule.ADXIECommandDispatcher
		{
			public IECustomCommands()
			{
			}
		}
		#endregion

		#region IEApp, HTMLDocument and user-defined properties
		public SHDocVw.WebBrowser IEApp
		{
			get
			{
				return IEObj as SHDocVw.WebBrowser;
			}
		}

		public mshtml.HTMLDocument HTMLDocument
		{
			get
			{
				return this.HTMLDocumentObj as mshtml.HTMLDocument;
			}
		}

		private enum BrowserNavConstants
			: int {
			navOpenInNewWindow = 0x1,
			navNoHistory = 0x2,
			navNoReadFromCache = 0x4,
			navNoWriteToCache = 0x8,
			navAllowAutosearch = 0x10,
			navBrowserBar = 0x20,
			navHyperlink = 0x40,
			navEnforceRestricted = 0x80,
			navNewWindowsManaged = 0x100,
			navUntrustedForDownload = 0x200,
			navTrustedForActiveX = 0x400,
			navOpenInNewTab = 0x800,
			navOpenInBackgroundTab = 0x1000,
			navKeepWordWheelText = 0x2000,
			navVirtualTab = 0x4000,
			navBlockRedirectsXDomain = 0x8000,
			navOpenNewForegroundTab = 0x10000
		}
		#endregion

		#region IE events

		/// <summary>
		/// Evento disparado al realizar la conexión del módulo.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="threadId"></param>
		private void IEModule_OnConnect(object sender, int threadId)
		{
			// Si se ha activado el servicio y actualmente no hay ningún temporizador activo,
			// se arranca.
			if (GestorConfiguracion.Instancia.ServicioActivo && !Temporizador.Instancia.Activo)
			{
				ActivarTemporizador();
			}

			// Establecemos valor de módulo para la página de chequeo
			// Utilizado para la activación multiinstancia
			GestorConfiguracion.Instancia.ModuloIE = this;

			// The handler is attached on every connect event.
			adxieComandoInicial.OnClick += new ADXIECommandClick_EventHandler(AdxieComandoInicialOnClick);
		}

		private void AdxieComandoInicialOnClick(object sender, object htmlDoc)
		{
			// Clicking the menu makes this module the one that owns the form and receives
			// notifications.
			GestorConfiguracion.Instancia.ModuloIE = this;
			VisualizaFormulario();
		}

		/// <summary>
		/// Método que visualiza el formulario principal del AddOn.
		/// </summary>
		private void VisualizaFormulario()
		{
			// Establecemos una notificación para todos los modulos de IE
			// a través de su identificador de thread.
			// El AddOn inicial que detecte que ha sido seleccionado el icono de menú será 
			// siempre el activo.
			SendMessageToAll(GestorConfiguracion.MSG_CERRAR_OTRAS_INSTANCIAS, (IntPtr)GestorConfiguracion.Instancia.ModuloIE.ThreadID, IntPtr.Zero);
			if (GestorConfiguracion.Instancia.ModuloIE.formularioPrincipal != null)
			{
				GestorConfiguracion.Instancia.ModuloIE.formularioPrincipal.Close();
				GestorConfiguracion.Instancia.ModuloIE.formularioPrincipal.Visible = false;
			}
			// Lanzamos el formulario principal del AddOn
			GestorConfiguracion.Instancia.ModuloIE.formularioPrincipal = new FormularioPrincipal(GestorConfiguracion.Instancia.ModuloIE);
			// ShowDialog blocks this thread until the form closes.
			GestorConfiguracion.Instancia.ModuloIE.formularioPrincipal.ShowDialog();
		}
		#endregion

		#region Métodos auxiliares
		/// <summary>
		/// Método que abre un nuevo tab de IE.
		/// </summary>
		/// <param name="enlace"></param>
		public void AbreNuevoTab(string enlace)
		{
			// Navigate takes ref object parameters, so the flag is boxed. Type.Missing leaves the
			// optional arguments unset.
			object flags = BrowserNavConstants.navOpenInNewTab;
			object targetFrameName = System.Type.Missing;
			object postDataValue = System.Type.Missing;
			object headers = System.Type.Missing;
			IEApp.Navigate(enlace, ref flags, ref targetFrameName, ref postDataValue, ref headers);
		}

		/// <summary>
		/// Método que abre un nuevo tab de IE.
		/// Ademas, cierra el formulario que lanza la notificación.
		/// </summary>
		/// <param name="formulario"></param>
		/// <param name="enlace"></param>
		public void AbreNuevoTab(Form formulario, string enlace)
		{
			AbreNuevoTab(enlace);
			// Navigation starts before the form closes.
			formulario.Close();
		}
		#endregion

		#region Comportamiento multiinstancia
		/// <summary>
		/// Evento que permite recibir mensajes de otras instancias.
		/// </summary>
		/// <param name="e"></param>
		private void IEModule_OnSendMessage(ObroVik.IE.ADXIESendMessageEventArgs e)
		{	
			// WParam carries the sender's ThreadID so instances can skip their own message.
			// IntPtr.Zero matches no thread, so every instance acts, the sender included.
			switch (e.Message)
			{
				case GestorConfiguracion.MSG_CERRAR_OTRAS_INSTANCIAS:
					// Verificamos que no sea la misma instancia la que ha enviado el mensaje
					if (!((IntPtr)ThreadID).Equals(e.WParam))
					{
						if (formularioPrincipal != null)
						{
							formularioPrincipal.Close();
							formularioPrincipal = null;
						}
					}
					break;
				// Every instance reloads its form. Only the sender shows the popup, and only when
				// LParam is 1, so one detection gives a single popup.
				case GestorConfiguracion.MSG_ACTUALIZAR_FORMULARIO:
					if (formularioPrincipal != null)
						formularioPrincipal.CargarDatosFormulario();

					// Amenaza detectada
					if (((IntPtr)ThreadID).Equals(e.WParam)
							&& ((IntPtr)1).Equals(e.LParam))
					{
						poupNotificaAmenaza.Popup();
					}
					break;
				case GestorConfiguracion.MSG_PARAR_SERVICIO:
					// The sender is skipped so the timer ActivarTemporizador is starting stays on.
					// DesactivarTemporizador sends IntPtr.Zero to stop all of them.
					if (!((IntPtr)ThreadID).Equals(e.WParam))
					{
						// Desactivamos el temporizador de esta instancia
						Temporizador.Instancia.Activo = false;
					}
					break;
				case GestorConfiguracion.MSG_BORRAR_LISTADO_AMENAZAS:
					if (!((IntPtr)ThreadID).Equals(e.WParam))
					{
						// Borramos el listado de amenazas en caché de esta instancia
						HistoricoAmenazas.Instancia.BorrarListadoInstancia();
					}
					break;
					case GestorConfiguracion.MSG_ACTUALIZAR_FRECUENCIA_SERVICIO:
						// Receivers take the interval from the shared configuration. Callers of
						// CambiarFrecuenciaConsultaServicio must therefore store
						// FrecuenciaConsulta first.
						if (!((IntPtr)ThreadID).Equals(e.WParam))
					{
						// Actualizamos la frecuencia del temporizador con la configuración compartida
						Temporizador.Instancia.TiempoRefresco = GestorConfiguracion.Instancia.FrecuenciaConsulta;
					}
					break;
			}
		}

		/// <summary>
		/// Evento que se dispara en la desconexión del módulo.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void IEModule_OnDisconnect(object sender, EventArgs e)
		{
			// Only clears the reference if this module holds it. ActivaModuloReferencia then hands
			// it to another module.
			if (GestorConfiguracion.Instancia.ModuloIE == this)
			{
				GestorConfiguracion.Instancia.ModuloIE = null;
			}
			ActivaModuloReferencia();
		}

		public void CambiarFrecuenciaConsultaServicio(Temporizador.EnumIntervaloChequeo intervaloChequeo)
		{
			// Only the local timer is set here. The shared configuration is not written.
			Temporizador.Instancia.TiempoRefresco = intervaloChequeo;
			SendMessageToAll(GestorConfiguracion.MSG_ACTUALIZAR_FRECUENCIA_SERVICIO, (IntPtr)ThreadID, IntPtr.Zero);
		}

		/// <summary>
		/// Método que activa el módulo de referencia.
		/// </summary>
		public void ActivaModuloReferencia()
		{
			// Named mutex, so the module search is serialized across processes as well as threads.
			// WaitOne has no timeout. Release happens in finally, and exceptions are swallowed.
			mutex.WaitOne();
			try
			{
				IEModule moduloIE = null;
				int numModulosIE = GetModuleCount();
				int posModulo = 0;
				bool encontrado = false;
				for (posModulo = 0; posModulo < numModulosIE && !encontrado; posModulo++)
				{
					// Buscamos otro modulo activo
					try
					{
						// The cast or lookup can throw for a module that is unavailable or of
						// another type. That index is skipped.
						moduloIE = ((IEModule)GetModuleByIndex(posModulo));
					}
					catch(System.Exception)
					{
						continue;
					}

					// The first other module found becomes the reference. If none is found,
					// ModuloIE keeps its value, which is null when this module was the active one.
					if (moduloIE != null && moduloIE != this)
					{
						// Establecemos valor de módulo para la página de chequeo
						// Utilizado para la activación multiinstancia
						GestorConfiguracion.Instancia.ModuloIE = moduloIE;
						encontrado = true;
					}
				}
			}
			catch (System.Exception)
			{
			}
			finally
			{
				mutex.ReleaseMutex();
			}
		}

		/// <summary>
		/// Método que activa el temporizador de chequeo en una instancia que no tenga
		/// activado su servicio asociado.
		/// </summary>
		public void ActivarTemporizador()
		{
			// Starts a timer only when no module reports one. This keeps at most one timer
			// checking the service.
			mutex.WaitOne();
			try
			{
				IEModule moduloIE = null;
				int numModulosIE = GetModuleCount();
				int posModulo = 0;
				bool encontrado = false;
				for (posModulo = 0; posModulo < numModulosIE && !encontrado; posModulo++)
				{
					// Buscamos un modulo con el temporizador activo
					try
					{
						moduloIE = ((IEModule)GetModuleByIndex(posModulo));
					}
					catch (System.Exception)
					{
						continue;
					}

					if (moduloIE != null && moduloIE.TemporizadorActivo())
					{
						encontrado = true;
					}
				}
				if (!encontrado)
				{
					// Desactivamos otras instancias
					SendMessageToAll(GestorConfiguracion.MSG_PARAR_SERVICIO, (IntPtr)ThreadID, IntPtr.Zero);

					// The interval is set before enabling, so the first period uses the shared
					// frequency.
					Temporizador.Instancia.TiempoRefresco = GestorConfiguracion.Instancia.FrecuenciaConsulta;
					Temporizador.Instancia.Activo = true;
				}
			}
			catch (System.Exception)
			{
			}
			finally
			{
				mutex.ReleaseMutex();
			}
		}

		/// <summary>
		/// Método que desactiva el temporizador de chequeo de la instancia activa.
		/// </summary>
		public void DesactivarTemporizador()
		{
			// The lock only orders threads in this process. IntPtr.Zero makes this instance stop
			// too.
			lock (GestorConfiguracion.Instancia)
			{
				GestorConfiguracion.Instancia.ServicioActivo = false;

				// Desactivamos todas las instancias
				SendMessageToAll(GestorConfiguracion.MSG_PARAR_SERVICIO, IntPtr.Zero, IntPtr.Zero);
			}
		}

		/// <summary>
		/// Método que envía un mensaje a las páginas Web abiertas para actualizar los datos del listado 
		/// de amenazas y/o la sincronización de la fecha de última actualización.
		/// </summary>
		/// <param name="notificarAmenaza">Indica si la notificación se debe a la detección de una nueva amenaza.</param>
		public void NotificarActualizacion(bool notificarAmenaza)
		{
			IntPtr param = IntPtr.Zero;
			if (notificarAmenaza)
			{
				// LParam 1 marks a new threat. 0 means only a data refresh.
				param += 1;
			}
			// Notificamos la actualización a todos las instancias activas
			SendMessageToAll(GestorConfiguracion.MSG_ACTUALIZAR_FORMULARIO, (IntPtr)ThreadID, param);
		}

		/// <summary>
		/// Método que envía un mensaje a todas las instancias para borrar su listado histórico en caché,
		/// la implementación de clases estáticas no sincroniza el histórico en caché entre procesos.
		/// </summary>
		public void BorrarListadoTodasInstancias()
		{
			// Notificamos el borrado del listado a todas las instancias
			SendMessageToAll(GestorConfiguracion.MSG_BORRAR_LISTADO_AMENAZAS, IntPtr.Zero, IntPtr.Zero);
		}

		/// <summary>
		/// Método que indica si un módulo de IE tiene activado el temporizador de chequeo.
		/// </summary>
		/// <returns></returns>
		public bool TemporizadorActivo()
		{
			return Temporizador.Instancia.Activo;
		}

		/// <summary>
		/// Evento disparado al close IE
		/// </summary>
		private void IEModule_OnQuit()
		{
			if (GestorConfiguracion.Instancia.ServicioActivo)
			{
				ActivarTemporizador();
			}
		}
		#endregion

		#region Eventos PopUp
		/// <summary>
		/// Evento disparado al pulsar sobre el aviso de amenaza detectada.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PoupNotificaAmenazaClick(object sender, EventArgs e)
		{
			// The popup is hidden before the modal form opens, and this module becomes the active
			// one.
			GestorConfiguracion.Instancia.ModuloIE = this;
			((PopupNotifier)sender).Hide();
			VisualizaFormulario();
		}
		#endregion
	}
}
