/*
 * Builds the add-on's main window, which stacks three full-size screens (start, full threat log,
 * settings) in one container and shows one at a time by bringing it to the front. The constructor
 * creates the controls and then loads everything from the GestorConfiguracion and
 * HistoricoAmenazas singletons: the radio buttons, the last-check label, one of six status panels
 * and the two threat grids. ObtenerEstadoFormulario turns the shared settings and history into an
 * EstadoFormulario value, and VisualizarEstado maps that value onto the stacked status panels.
 * Settings changes, timer control and every outgoing link go through the IEModule passed in. A
 * flag stops the radio-button handlers from reacting while the form sets those buttons itself.
 */
namespace AntiBotnetAddonIE.Forms
{
    using System;
    using System.Globalization;
    using System.Windows.Forms;

    using AntiBotnetAddonIE.Resources;

    public class FormularioPrincipal : Form
    {
        /// <summary>
        /// Lowered by CargarDatosConfiguracion while it sets Checked itself, so the CheckedChanged
        /// handlers do not send that load back to moduloIE as a user change.
        /// </summary>
        bool blnEventosConfiguracionHabilitados = true;
              
        /// <summary>
        /// Index of the disinfection link column in both grids; its cells show fixed text, and the
        /// real link is kept in the cell ToolTipText.
        /// </summary>
        const int columnaDesinfeccion = 4;
        /// <summary>
        /// Index of the information link column in both grids; ContenidoDataGridViewClick only
        /// reacts to this column and the previous one.
        /// </summary>
        const int columnaInformacion = 5;

        /// <summary>
        /// Age window in days. A record newer than today's midnight minus this many days gives
        /// CON_AMENAZAS instead of POSITIVO.
        /// </summary>
        const int DIAS_ULTIMA_AMENAZA = 7;

        /// <summary>
        /// Row count from which the full log grid gets a vertical scroll bar; see
        /// MuestraBarraVertical.
        /// </summary>
        const int numMaxElementosRegAmen = 14;

        /// <summary>
        /// Pixels added or removed when the positive panel's extra-info section is toggled; 50 is
        /// also the gap between that panel's minimum (102) and maximum (152) height.
        /// </summary>
        const int tamanoInfoAmpliadaPositivo = 50;
        /// <summary>
        /// Pixels for the negative panel's extra-info section, matching its 102 to 202 height
        /// range.
        /// </summary>
        const int tamanoInfoAmpliadaNegativo = 100;
        /// <summary>
        /// Pixels for the threats panel's extra-info section, matching its 102 to 202 height range.
        /// </summary>
        const int tamanoInfoAmpliadaAmenazas = 100;

        /// <summary>
        /// Host module; it receives every request to open a tab and every timer or frequency change
        /// made from this form.
        /// </summary>
        IEModule moduloIE;

        /// <summary>
        /// Clase utilizada para corregir el problema con la carga que realizan los paneles que ocultan las pantallas.
        /// </summary>
        public class PanelDobleBuffer : Panel
        {
            public PanelDobleBuffer()
            {
                // DoubleBuffered is a protected property, so it can only be switched on from a
                // subclass; every status panel and its inner panels use this type.
                base.DoubleBuffered = true;
            }
        }

        /// <summary>
        /// InitializeComponent must run before CargarDatosFormulario, because the loaders write
        /// into controls that only exist once it has run.
        /// </summary>
        public FormularioPrincipal(IEModule moduloIE)
        {
            this.moduloIE = moduloIE;
            InitializeComponent();
            CargarDatosFormulario();
        }
        
        /// <summary>
        /// Public so the host can refresh the whole form after a new check. Each step re-reads the
        /// singletons, and the history loader clears both grids first, so repeated calls do not
        /// pile up rows.
        /// </summary>
        public void CargarDatosFormulario()
        {
            CargarDatosConfiguracion();
            CargarDatosEstado();
            CargarHistoricoAmenazas();
        }

        private void CargarDatosConfiguracion()
        {
            // Any radio button set below fires CheckedChanged; with the flag down the handlers
            // return without contacting moduloIE.
            blnEventosConfiguracionHabilitados = false;

            if (GestorConfiguracion.Instancia.ServicioActivo)
            {
                rbActConActConf.Checked = true;
            }
            else
            {
                rbDesConActConf.Checked = true;
            }
            // QUINCEMIN and TREINTAMIN have their own buttons; UNAHORA and any other value select
            // the one-hour button.
            switch (GestorConfiguracion.Instancia.FrecuenciaConsulta)
            {
                case Temporizador.EnumIntervaloChequeo.QUINCEMIN:
                    rb15ChConActConf.Checked = true;
                    break;

                case Temporizador.EnumIntervaloChequeo.TREINTAMIN:
                    rb30ChConActConf.Checked = true;
                    break;

                default:
                    rb1ChConActConf.Checked = true;
                    break;
            }

            // From here on, clicks on the radio buttons are treated as user changes again.
            blnEventosConfiguracionHabilitados = true;
        }

        /// <summary>
        /// Fills the last-check label, works out the state, collapses any open extra-info section
        /// and then shows the matching panel. The collapse runs before the panel is shown, so a
        /// newly shown panel starts at its short height.
        /// </summary>
        private void CargarDatosEstado()
        {
            CargaEtiquetaUltimoChequeo();
            EstadoFormulario estado = ObtenerEstadoFormulario();
            OcultaInfoAmpliada();
            VisualizarEstado(estado);
        }
              
        
        /// <summary>
        /// Decision order: service off gives DESACTIVADO; TipoError other than STATUS_OK gives
        /// ERROR_SERVICIO; with STATUS_OK the first record of the history decides, and an empty
        /// history gives SIN_CHEQUEO when no check has been stored yet and POSITIVO otherwise.
        /// </summary>
        private EstadoFormulario ObtenerEstadoFormulario()
        {
            if (!GestorConfiguracion.Instancia.ServicioActivo)
            {
                return EstadoFormulario.DESACTIVADO;
            }

            else if (GestorConfiguracion.Instancia.TipoError.Equals(RegistroHistorico.TipoErrorServicioAntiBotNet.STATUS_OK))
            {
                // UltimasAmenazas(1)[0] below would fail on an empty history, so this count check
                // guards both reads.
                if (HistoricoAmenazas.Instancia.ListadoAmenazas.Count > 0)
                {
                    // The record date is compared for exact equality with the stored last-update
                    // time; only a record taken at that same check gives NEGATIVO.
                    DateTime ultimaConsultaHistorico = HistoricoAmenazas.Instancia.UltimasAmenazas(1)[0].FechaReg;
                    if (ultimaConsultaHistorico.Equals(GestorConfiguracion.Instancia.UltimaActualizacion))
                    {
                        return EstadoFormulario.NEGATIVO;
                    }
                    else if (HistoricoAmenazas.Instancia.UltimasAmenazas(1)[0].FechaReg > DateTime.Now.Date.AddDays(-DIAS_ULTIMA_AMENAZA))
                    {
                        // Example: today is the 10th, so the cutoff is the 3rd at 00:00. A record
                        // dated the 5th gives CON_AMENAZAS, while one dated the 2nd falls through
                        // to POSITIVO.
                        return EstadoFormulario.CON_AMENAZAS;
                    }
                    else
                    {
                        return EstadoFormulario.POSITIVO;
                    }
                }
                else if (GestorConfiguracion.Instancia.UltimaActualizacion.Equals(DateTime.MinValue))
                {
                    // DateTime.MinValue is what the settings hold when no check has been recorded,
                    // so nothing can be reported yet.
                    return EstadoFormulario.SIN_CHEQUEO;
                }
                else
                {
                    return EstadoFormulario.POSITIVO;
                }
            }
            else
            {
                return EstadoFormulario.ERROR_SERVICIO;
            }
        }

        /// <summary>
        /// Every enum member has its own case; the default only catches a value outside the enum
        /// and shows the no-check panel.
        /// </summary>
        private void VisualizarEstado(EstadoFormulario estado)
        {
            switch (estado)
            {
                case EstadoFormulario.CON_AMENAZAS:
                    CargaEstadoAmenazas();
                    break;
                case EstadoFormulario.DESACTIVADO:
                    CargaEstadoDesactivado();
                    break;
                case EstadoFormulario.ERROR_SERVICIO:
                    CargaEstadoErrorServicio();
                    break;
                case EstadoFormulario.NEGATIVO:
                    CargaEstadoNegativo();
                    break;
                case EstadoFormulario.POSITIVO:
                    CargaEstadoPositivo();
                    break;
                case EstadoFormulario.SIN_CHEQUEO:
                    CargaEstadoSinChequeos();
                    break;
                default:
                    CargaEstadoSinChequeos();
                    break;
            }
        }

        /// <summary>
        /// All six status panels sit at the same spot inside panelEstadoContenedorInicio, so
        /// BringToFront decides which one is seen. The three panels that can grow (positive,
        /// negative, threats) are also hidden, while the fixed-size ones are only covered by
        /// z-order.
        /// </summary>
        private void CargaEstadoDesactivado()
        {
            panelEstadoPluginDesInicio.BringToFront();
            panelEstadoPositivoInicio.Hide();
            panelEstadoNegativoInicio.Hide();
            panelEstadoAmenInicio.Hide();
        }

        private void CargaEstadoSinChequeos()
        {
            panelEstadoSinInfoInicio.BringToFront();
            panelEstadoPositivoInicio.Hide();
            panelEstadoNegativoInicio.Hide();
            panelEstadoAmenInicio.Hide();
        }

        private void CargaEstadoPositivo()
        {
            // Carga la ip pública que identifica al usuario
            CargaEtiquetaEstadoPositivo(GestorConfiguracion.Instancia.Ip);
            // Visible is set back to true because an earlier state may have hidden this panel with
            // Hide.
            panelEstadoPositivoInicio.Visible = true;
            panelEstadoNegativoInicio.Hide();
            panelEstadoAmenInicio.Hide();
            panelEstadoPositivoInicio.BringToFront();
        }

        private void CargaEstadoNegativo()
        {
            // Carga la ip pública que identifica al usuario
            CargaEtiquetaEstadoNegativo(GestorConfiguracion.Instancia.Ip);
            // BringToFront alone does not undo an earlier Hide, so the next line makes the panel
            // visible again.
            panelEstadoNegativoInicio.BringToFront();
            panelEstadoNegativoInicio.Visible = true;
            panelEstadoPositivoInicio.Hide();
            panelEstadoAmenInicio.Hide();
        }

        private void CargaEstadoAmenazas()
        {
            CargaEtiquetaEstadoAmenazas(GestorConfiguracion.Instancia.Ip);
            // Made visible before it is brought to front, because an earlier state may have hidden
            // it.
            panelEstadoAmenInicio.Visible = true;
            panelEstadoAmenInicio.BringToFront();
            panelEstadoPositivoInicio.Hide();
            panelEstadoNegativoInicio.Hide();
        }

        private void CargaEstadoErrorServicio()
        {
            // The service's own text is shown only for an ERROR_SERVICIO type with non-empty text;
            // any other error type, or an empty text, falls back to the generic connection-failure
            // message.
            if (GestorConfiguracion.Instancia.TipoError.Equals(RegistroHistorico.TipoErrorServicioAntiBotNet.ERROR_SERVICIO) && !String.IsNullOrEmpty(GestorConfiguracion.Instancia.TextoError))
            {
                CargaEtiquetaEstadoErrorServicio(GestorConfiguracion.Instancia.TextoError);
            }
            else
            {
                CargaEtiquetaEstadoErrorServicio(ConstantesTextos.SERVICIO_WEB_ERROR_CONEXION);
            }
            panelEstadoErrorConexionInicio.BringToFront();
            panelEstadoPositivoInicio.Hide();
            panelEstadoNegativoInicio.Hide();
            panelEstadoAmenInicio.Hide();

        }

        /// <summary>
        /// Public so the host can also set the error text directly.
        /// </summary>
        public void CargaEtiquetaEstadoErrorServicio(string textoError)
        {
            lblCabeceraEstadoErrorConInicio.Text = textoError;
        }

        /// <summary>
        /// Passing false to each panel hides it and shrinks it by its step; Math.Max in
        /// CargaInfoAmpliadaEstado keeps a panel that is already collapsed at height 0.
        /// </summary>
        private void OcultaInfoAmpliada()
        {
            CargaInfoAmpliadaEstado(false, panelEstadoPositivoInfoAmpliadaInicio, lblAmpliaInfoEstadoPositivoInicio, tamanoInfoAmpliadaPositivo);
            CargaInfoAmpliadaEstado(false, panelEstadoAmenInfoAmpliadaInicio, lblAmpliaInfoEstadoAmenInicio, tamanoInfoAmpliadaAmenazas);
            CargaInfoAmpliadaEstado(false, panelEstadoNegativoInfoAmpliadaInicio, lblAmpliaInfoEstadoNegativoInicio, tamanoInfoAmpliadaNegativo);
        }

        /// <summary>
        /// The next state is the opposite of the section's current visibility, so each click
        /// alternates expand and collapse.
        /// </summary>
        private void LblAmpliaInfoEstadoAmenInicioClick(object sender, EventArgs e)
        {
            CargaInfoAmpliadaEstado(!panelEstadoAmenInfoAmpliadaInicio.Visible, panelEstadoAmenInfoAmpliadaInicio, lblAmpliaInfoEstadoAmenInicio, tamanoInfoAmpliadaAmenazas);
        }

        private void LblAmpliaInfoEstadoPositivoInicioClick(object sender, EventArgs e)
        {
            CargaInfoAmpliadaEstado(!panelEstadoPositivoInfoAmpliadaInicio.Visible, panelEstadoPositivoInfoAmpliadaInicio, lblAmpliaInfoEstadoPositivoInicio, tamanoInfoAmpliadaPositivo);
        }

        private void LblAmpliaInfoEstadoNegativoInicioClick(object sender, EventArgs e)
        {
            CargaInfoAmpliadaEstado(!panelEstadoNegativoInfoAmpliadaInicio.Visible, panelEstadoNegativoInfoAmpliadaInicio, lblAmpliaInfoEstadoNegativoInicio, tamanoInfoAmpliadaNegativo);
        }

        /// <summary>
        /// Expanding shows the section, switches the label to the hide text and grows the height by
        /// tamanoInfoAmpliada; collapsing does the reverse and never goes below 0. Example with the
        /// negative panel: height 0 becomes 100 on expand, and the auto-sized outer panel grows
        /// from 102 toward its 202 maximum.
        /// </summary>
        private void CargaInfoAmpliadaEstado(bool ampliaInfo, Panel panelInfoAmpliada, Label etiquetaInfoAmpliada, int tamanoInfoAmpliada)
        {
            if (!ampliaInfo)
            {
                etiquetaInfoAmpliada.Text = ConstantesTextos.AmpliaInfo;
                panelInfoAmpliada.Hide();
                panelInfoAmpliada.Size = new System.Drawing.Size(panelInfoAmpliada.Size.Width, Math.Max(0, panelInfoAmpliada.Size.Height - tamanoInfoAmpliada));
            }
            else
            {
                etiquetaInfoAmpliada.Text = ConstantesTextos.OcultaInfo;
                panelInfoAmpliada.Visible = true;
                panelInfoAmpliada.Size = new System.Drawing.Size(panelInfoAmpliada.Size.Width, panelInfoAmpliada.Size.Height + tamanoInfoAmpliada);
            }
        }

        /// <summary>
        /// Shows the not-found text when no check is stored; otherwise it formats the stored time
        /// as argument 0 and the date as argument 1, both with invariant culture, so the output
        /// does not depend on the machine's regional settings.
        /// </summary>
        public void CargaEtiquetaUltimoChequeo()
        {
            DateTime ultimaActualizacion = GestorConfiguracion.Instancia.UltimaActualizacion;           

            if (ultimaActualizacion.Equals(DateTime.MinValue))
            {
                lblInfoServicioInicio.Text = string.Format(CultureInfo.InvariantCulture, ConstantesTextos.EtiquetaUltimoChequeoNoEncontrado);
            }
            else
            {
                lblInfoServicioInicio.Text = string.Format(CultureInfo.InvariantCulture, ConstantesTextos.EtiquetaUltimoChequeoEncontrado,
                                                                                                GestorConfiguracion.Instancia.UltimaActualizacion.ToString(ConstantesTextos.FORMATO_HORA_SIMPLE, CultureInfo.InvariantCulture),
                                                                                                GestorConfiguracion.Instancia.UltimaActualizacion.ToString(ConstantesTextos.FORMATO_FECHA_SIMPLE, CultureInfo.InvariantCulture));                
            }           
        }

        /// <summary>
        /// Puts the public IP into the header template's {0} placeholder with invariant culture.
        /// </summary>
        public void CargaEtiquetaEstadoNegativo(string ip)
        {
            lblEstadoNegativoCabeceraInicio.Text = string.Format(CultureInfo.InvariantCulture, ConstantesTextos.EtiquetaEstadoNegativoCabecera,
                                                                                                ip);
        }

        
        /// <summary>
        /// Same formatting as the negative header, using the threats template.
        /// </summary>
        public void CargaEtiquetaEstadoAmenazas(string ip)
        {
            lblCabeceraEstadoAmenInicio.Text = string.Format(CultureInfo.InvariantCulture, ConstantesTextos.EtiquetaEstadoAmenazasCabecera,
                                                                                                ip);
        }
        
        /// <summary>
        /// Same formatting, using the positive template.
        /// </summary>
        public void CargaEtiquetaEstadoPositivo(string ip)
        {
            lblEstadoPositivoCabeceraInicio.Text = string.Format(CultureInfo.InvariantCulture, ConstantesTextos.EtiquetaEstadoPositivoCabecera,
                                                                                                ip);
        }        

        /// <summary>
        /// Fills the start grid with up to 5 records in short date format and the log grid with the
        /// whole history in full date format. Each row stores its two links in the link cells'
        /// tooltips, and an empty history gets one placeholder row in each grid.
        /// </summary>
        private void CargarHistoricoAmenazas()
        {
            // Both grids are cleared first, so calling this again after a new check does not
            // duplicate rows.
            LimpiaRegistroAmenazas();

            // Se rellena el datagridview del inicio con 5 elementos
            int i = 0;
            // Rows go in at index 0, 1, 2 and so on, so the grid keeps the order in which
            // UltimasAmenazas returns the records.
            foreach (RegistroHistorico registro in HistoricoAmenazas.Instancia.UltimasAmenazas(5))
            {
                // The six values match the six columns in order: date, IP, threat, OS, then the
                // fixed disinfection and information link captions.
                this.dgvIncidentes.Rows.Insert(i, registro.FechaReg.ToString(ConstantesTextos.FORMATO_FECHA_SIMPLE, CultureInfo.InvariantCulture), registro.Ip, registro.Amenaza, registro.Ssoo, ConstantesTextos.DATAGV_LINK_DESINFECCION, ConstantesTextos.DATAGV_LINK_INFORMACION);
                // The real link target lives in the tooltip; ContenidoDataGridViewClick reads it
                // back from there when the cell is clicked.
                dgvIncidentes[columnaDesinfeccion, i].ToolTipText = registro.EnlaceDesinfeccion;
                dgvIncidentes[columnaInformacion, i].ToolTipText = registro.EnlaceInformacion;
                i++;
            }

            // Se rellena el histórico de amenazas completo
            i = 0;
            foreach (RegistroHistorico registro in HistoricoAmenazas.Instancia.ListadoAmenazas)
            {
                this.dgvRegAmen.Rows.Insert(i, registro.FechaReg.ToString(ConstantesTextos.FORMATO_FECHA_COMPLETA, CultureInfo.InvariantCulture), registro.Ip, registro.Amenaza, registro.Ssoo, ConstantesTextos.DATAGV_LINK_DESINFECCION, ConstantesTextos.DATAGV_LINK_INFORMACION);
                dgvRegAmen[columnaDesinfeccion, i].ToolTipText = registro.EnlaceDesinfeccion;
                dgvRegAmen[columnaInformacion, i].ToolTipText = registro.EnlaceInformacion;
                i++;
            }

            // Links are underlined only when there are real rows; with an empty history the
            // placeholder rows show plain text.
            if (HistoricoAmenazas.Instancia.ListadoAmenazas.Count > 0)
            {
                ((DataGridViewLinkColumn)this.dgvRegAmen.Columns[columnaDesinfeccion]).LinkBehavior = LinkBehavior.AlwaysUnderline;
                ((DataGridViewLinkColumn)this.dgvRegAmen.Columns[columnaInformacion]).LinkBehavior = LinkBehavior.AlwaysUnderline;
                ((DataGridViewLinkColumn)this.dgvIncidentes.Columns[columnaDesinfeccion]).LinkBehavior = LinkBehavior.AlwaysUnderline;
                ((DataGridViewLinkColumn)this.dgvIncidentes.Columns[columnaInformacion]).LinkBehavior = LinkBehavior.AlwaysUnderline;
                lblRegistroIncidentesInicio.Text = ConstantesTextos.EtiquetaAmenazasEncontradas;
            }
            else
            {
                lblRegistroIncidentesInicio.Text = string.Empty;
                ((DataGridViewLinkColumn)this.dgvRegAmen.Columns[columnaDesinfeccion]).LinkBehavior = LinkBehavior.NeverUnderline;
                ((DataGridViewLinkColumn)this.dgvRegAmen.Columns[columnaInformacion]).LinkBehavior = LinkBehavior.NeverUnderline;
                ((DataGridViewLinkColumn)this.dgvIncidentes.Columns[columnaDesinfeccion]).LinkBehavior = LinkBehavior.NeverUnderline;
                ((DataGridViewLinkColumn)this.dgvIncidentes.Columns[columnaInformacion]).LinkBehavior = LinkBehavior.NeverUnderline;
                // The placeholder rows have no tooltip, so a click on their link columns finds an
                // empty string and opens nothing.
                this.dgvIncidentes.Rows.Insert(0, ConstantesTextos.DATAGV_CELDA_VACIA, ConstantesTextos.DATAGV_CELDA_VACIA, ConstantesTextos.DATAGV_CELDA_VACIA, ConstantesTextos.DATAGV_CELDA_VACIA, ConstantesTextos.DATAGV_CELDA_VACIA, ConstantesTextos.DATAGV_CELDA_VACIA);
                this.dgvRegAmen.Rows.Insert(0, ConstantesTextos.DATAGV_CELDA_VACIA, ConstantesTextos.DATAGV_CELDA_VACIA, ConstantesTextos.DATAGV_CELDA_VACIA, ConstantesTextos.DATAGV_CELDA_VACIA, ConstantesTextos.DATAGV_CELDA_VACIA, ConstantesTextos.DATAGV_CELDA_VACIA);
            }

            // Only the log grid is adjusted; the start grid keeps the ScrollBars.None it was given
            // at construction.
            MuestraBarraVertical(dgvRegAmen);
        }

        /// <summary>
        /// Example with the threshold of 14: 13 rows show no scroll bar and 14 rows show a vertical
        /// one. The single placeholder row of an empty history counts as one row.
        /// </summary>
        private void MuestraBarraVertical(DataGridView dgv)
        {
            if (dgv.Rows.Count < numMaxElementosRegAmen)
            {
                dgv.ScrollBars = ScrollBars.None;
            }
            else 
            { 
                dgv.ScrollBars = ScrollBars.Vertical;
            }
        }

        /// <summary>
        /// Removes every row and detaches any data source from both grids, then resets the size of
        /// the log panel.
        /// </summary>
        private void LimpiaRegistroAmenazas()
        {
            dgvIncidentes.Rows.Clear();
            dgvIncidentes.DataSource = null;
            dgvRegAmen.Rows.Clear();
            dgvRegAmen.DataSource = null;
            panelRegHistRegAmen.Size = new System.Drawing.Size(640, 192);
        }

        /// <summary>
        /// RowIndex below 0 is the header row, so header clicks are ignored; only the two link
        /// columns react, and a cell without a stored link does nothing.
        /// </summary>
        private void ContenidoDataGridViewClick(object sender, DataGridViewCellEventArgs e)
        {
            string enlace;
            if (e.RowIndex >= 0 && (e.ColumnIndex.Equals(columnaInformacion) || e.ColumnIndex.Equals(columnaDesinfeccion)))
            {
                enlace = ((DataGridView)sender)[e.ColumnIndex, e.RowIndex].ToolTipText;
                if (!string.IsNullOrEmpty(enlace))
                {
                    moduloIE.AbreNuevoTab(this, enlace);
                }
            }
        }
              

        #region Cabecera Botones

        /// <summary>
        /// The hover handlers below swap each button's image for its hover version and switch the
        /// text to the orange used across the form, then restore the image and white text when the
        /// mouse leaves.
        /// </summary>
        private void BtCabeceraInicioConfMouseEnter(object sender, EventArgs e)
        {
            btCabeceraInicioConf.Image = Icons.boton_conf_hover;
            btCabeceraInicioConf.ForeColor = System.Drawing.Color.FromArgb(245, 126, 46);
        }

        private void BtCabeceraInicioConfMouseLeave(object sender, EventArgs e)
        {
            btCabeceraInicioConf.Image = Icons.Boton_conf1;
            btCabeceraInicioConf.ForeColor = System.Drawing.Color.White;
        }

        private void BtCabeceraInicioInfoMouseEnter(object sender, EventArgs e)
        {
            btCabeceraInicioInfo.Image = Icons.boton_info_hover;
            btCabeceraInicioInfo.ForeColor = System.Drawing.Color.FromArgb(245, 126, 46);
        }

        private void BtCabeceraInicioInfoMouseLeave(object sender, EventArgs e)
        {
            btCabeceraInicioInfo.Image = Icons.Boton_info;
            btCabeceraInicioInfo.ForeColor = System.Drawing.Color.White;
        }

        private void BtRegAmenMouseEnter(object sender, EventArgs e)
        {
            btRegAmen.Image = Icons.boton_full_hover;
            btRegAmen.ForeColor = System.Drawing.Color.FromArgb(245, 126, 46);
        }

        private void BtRegAmenMouseLeave(object sender, EventArgs e)
        {
            btRegAmen.Image = Icons.boton_full;
            btRegAmen.ForeColor = System.Drawing.Color.White;
        }

        private void BtSalConfMouseEnter(object sender, EventArgs e)
        {
            btSalConf.Image = Icons.button_salir_hover;
            btSalConf.ForeColor = System.Drawing.Color.FromArgb(245, 126, 46);
        }

        private void BtSalConfMouseLeave(object sender, EventArgs e)
        {
            btSalConf.Image = Icons.button_salir;
            btSalConf.ForeColor = System.Drawing.Color.White;
        }

        private void BtSalirRegAmenMouseEnter(object sender, EventArgs e)
        {
            btSalirRegAmen.Image = Icons.button_salir_hover;
            btSalirRegAmen.ForeColor = System.Drawing.Color.FromArgb(245, 126, 46);
        }

        private void BtSalirRegAmenMouseLeave(object sender, EventArgs e)
        {
            btSalirRegAmen.Image = Icons.button_salir;
            btSalirRegAmen.ForeColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// The two clear-history buttons only swap images on hover; their orange text stays fixed.
        /// </summary>
        private void Bt1LimpiarHistAmenRegAmenMouseEnter(object sender, EventArgs e)
        {
            bt1LimpiarHistAmenRegAmen.Image = Icons.button_conf_grey_hover;
        }

        private void Bt2LimpiarHistAmenRegAmenMouseEnter(object sender, EventArgs e)
        {
            bt2LimpiarHistAmenRegAmen.Image = Icons.button_conf_grey_hover;
        }

        private void Bt1LimpiarHistAmenRegAmenMouseLeave(object sender, EventArgs e)
        {
            bt1LimpiarHistAmenRegAmen.Image = Icons.button_conf_grey;
        }

        private void Bt2LimpiarHistAmenRegAmenMouseLeave(object sender, EventArgs e)
        {
            bt2LimpiarHistAmenRegAmen.Image = Icons.button_conf_grey;
        }

        private void BtSalirRegAmenClick(object sender, EventArgs e)
        {
            VisualizarPantallaInicio();
        }

        /// <summary>
        /// Both clear-history buttons use this handler. Only a Yes answer erases the stored list
        /// through BorrarListado and then empties both grids.
        /// </summary>
        private void BtLimpiarHistoricoRegistroAmenazasClick(object sender, EventArgs e)
        {
            if (MessageBox.Show(ConstantesTextos.LIMPIAR_HISTORIAL_AMENAZAS_CONFIRMACION,
                                    this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                HistoricoAmenazas.Instancia.BorrarListado();
                LimpiaRegistroAmenazas();
            }
        }

        private void BtCabeceraInicioConfClick(object sender, EventArgs e)
        {
            VisualizarPantallaConfiguracion();
        }

        private void BtCabeceraInicioInfoClick(object sender, EventArgs e)
        {
            moduloIE.AbreNuevoTab(this, ConstantesTextos.ENLACE_OSI_INFO);
        }

        private void BtRegAmenClick(object sender, EventArgs e)
        {
            VisualizarPantallaRegistroAmenazas();
        }

        private void LblPluginDescInicioLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            VisualizarPantallaConfiguracion();
        }

        private void BtSalConfClick(object sender, EventArgs e)
        {
            VisualizarPantallaInicio();
        }

        /// <summary>
        /// Both on/off radio buttons share this handler, and CheckedChanged fires for the button
        /// losing its check as well as the one gaining it; matching the sender with a checked
        /// button picks the one change to act on. Turning off shows the disabled panel directly,
        /// and turning on recomputes the whole status from the singletons.
        /// </summary>
        private void RbActivarDesactivarCheckedChanged(object sender, EventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            //Se evita capturar los eventos, cuando no debe de funcionar
            if (blnEventosConfiguracionHabilitados)
            {
                if (rbDesConActConf.Checked && radioButton == rbDesConActConf)
                {
                    moduloIE.DesactivarTemporizador();                    
                    CargaEstadoDesactivado(); 
                }

                if (rbActConActConf.Checked && radioButton == rbActConActConf)
                {
                    moduloIE.ActivarTemporizador();
                    CargarDatosEstado();
                }
            }
        }

        /// <summary>
        /// All three interval buttons share this handler. It sends the interval of the button that
        /// is both the sender and checked, and UNAHORA when no button meets both conditions.
        /// </summary>
        private void RbFrecuenciaCheckedChanged(object sender, EventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            //Se evita capturar los eventos, cuando no debe de funcionar
            if (blnEventosConfiguracionHabilitados)
            {
                Temporizador.EnumIntervaloChequeo frecuencia = Temporizador.EnumIntervaloChequeo.UNAHORA;

                if (rb15ChConActConf.Checked && radioButton == rb15ChConActConf)
                {
                    frecuencia = Temporizador.EnumIntervaloChequeo.QUINCEMIN;
                }
                else if (rb30ChConActConf.Checked && radioButton == rb30ChConActConf)
                {
                    frecuencia = Temporizador.EnumIntervaloChequeo.TREINTAMIN;
                }
                else if (rb1ChConActConf.Checked && radioButton == rb1ChConActConf)
                {
                    frecuencia = Temporizador.EnumIntervaloChequeo.UNAHORA;
                }

                moduloIE.CambiarFrecuenciaConsultaServicio(frecuencia);                
            }
        }

        #endregion Cabecera Botones

        #region Manejo Paneles

        /// <summary>
        /// The three screens are same-size panels stacked at (0,0) in one container, so the one
        /// brought to the front is the one the user sees; the others keep their state underneath.
        /// </summary>
        private void VisualizarPantallaConfiguracion()
        {
            panelConfiguracion.BringToFront();
        }

        private void VisualizarPantallaInicio()
        {
            panelInicio.BringToFront();
        }

        private void VisualizarPantallaRegistroAmenazas()
        {
            panelRegistroAmenazas.BringToFront();
        }
        
        #endregion Manejo Paneles

        #region Botones Enlaces

        /// <summary>
        /// The link handlers below each open a fixed address from ConstantesTextos in a new browser
        /// tab through moduloIE, passing this form as the owner.
        /// </summary>
        private void LblDescServicioInicioLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            moduloIE.AbreNuevoTab(this, ConstantesTextos.ENLACE_OSI_ANTIBOTNET);
        }

        private void Lbl2EstadoNegativoInfoAmpliadaInicioLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            moduloIE.AbreNuevoTab(this, ConstantesTextos.ENLACE_OSI_CONSEJOS);
        }

        private void Lbl1EstadoNegativoInfoAmpliadaInicioLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            moduloIE.AbreNuevoTab(this, ConstantesTextos.ENLACE_OSI_FUNCIONAMIENTO_SERVICIO);
        }

        private void LblEstadoPositivoInfoAmpliadaInicioLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            moduloIE.AbreNuevoTab(this, ConstantesTextos.ENLACE_OSI_CONSEJOS);
        }

        private void Lbl2EstadoAmenInfoAmpliadaInicioLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            moduloIE.AbreNuevoTab(this, ConstantesTextos.ENLACE_OSI_CONSEJOS);
        }

        private void Lbl1EstadoAmenInfoAmpliadaInicioLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            moduloIE.AbreNuevoTab(this, ConstantesTextos.ENLACE_OSI_FUNCIONAMIENTO_SERVICIO);
        }

        private void Lb1FinalInicioLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            moduloIE.AbreNuevoTab(this, ConstantesTextos.ENLACE_OSI);
        }

        private void Lb2FinalInicioLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            moduloIE.AbreNuevoTab(this, ConstantesTextos.ENLACE_OSI_VALTARIX_AVISO_LEGAL);
        }

        private void Lb3FinalInicioLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            moduloIE.AbreNuevoTab(this, ConstantesTextos.ENLACE_OSI_ENCUESTA);
        }

        private void Lb1FondoConfLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            moduloIE.AbreNuevoTab(this, ConstantesTextos.ENLACE_OSI_ANTIBOTNET);
        }

        private void Lb2FondoConfLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            moduloIE.AbreNuevoTab(this, ConstantesTextos.ENLACE_PLAN_CONFIANZA_DIGITAL);
        }

        /// <summary>
        /// The logo images in the settings and log headers both open the main site link.
        /// </summary>
        private void Pb2CabConfClick(object sender, EventArgs e)
        {
            moduloIE.AbreNuevoTab(this, ConstantesTextos.ENLACE_OSI);
        }

        private void Pb2CabRegAmenClick(object sender, EventArgs e)
        {
            moduloIE.AbreNuevoTab(this, ConstantesTextos.ENLACE_OSI);
        }
        #endregion Botones Enlaces

        #region Componentes
        /// <summary>
        /// Free the resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit Dispose (disposing true) and only if
            // it was created; the base class then releases the form and its controls.
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Designer generated code
        /// <summary>
        /// Initialize the controls and set their properties.
        /// </summary>
        public void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormularioPrincipal));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();

            this.panelContenedorGlobal = new System.Windows.Forms.Panel();
            this.panelConfiguracion = new System.Windows.Forms.FlowLayoutPanel();
            this.panelCabConf = new System.Windows.Forms.Panel();
            this.pb2CabConf = new System.Windows.Forms.PictureBox();
            this.pb1CabConf = new System.Windows.Forms.PictureBox();
            this.panelConActConf = new System.Windows.Forms.Panel();
            this.rbDesConActConf = new System.Windows.Forms.RadioButton();
            this.rbActConActConf = new System.Windows.Forms.RadioButton();
            this.lblTxtConActConf = new System.Windows.Forms.Label();
            this.lblTitConActConf = new System.Windows.Forms.Label();
            this.panelChActConf = new System.Windows.Forms.Panel();
            this.rb1ChConActConf = new System.Windows.Forms.RadioButton();
            this.rb30ChConActConf = new System.Windows.Forms.RadioButton();
            this.rb15ChConActConf = new System.Windows.Forms.RadioButton();
            this.lbTxtChActConf = new System.Windows.Forms.Label();
            this.lbTitChActConf = new System.Windows.Forms.Label();
            this.panelTxtFondoConf = new System.Windows.Forms.Panel();
            this.lb2FondoConf = new System.Windows.Forms.LinkLabel();
            this.lb1FondoConf = new System.Windows.Forms.LinkLabel();
            this.panelBtSalirconf = new System.Windows.Forms.Panel();
            this.btSalConf = new System.Windows.Forms.Button();
            this.panelRegistroAmenazas = new System.Windows.Forms.FlowLayoutPanel();
            this.panelCabRegAmen = new System.Windows.Forms.Panel();
            this.pb2CabRegAmen = new System.Windows.Forms.PictureBox();
            this.pb1CabRegAmen = new System.Windows.Forms.PictureBox();
            this.panelRegHistRegAmen = new System.Windows.Forms.Panel();
            this.panelFondoRegHistRegAmen = new System.Windows.Forms.Panel();
            this.bt2LimpiarHistAmenRegAmen = new System.Windows.Forms.Button();
            this.dgvRegAmen = new System.Windows.Forms.DataGridView();
            this.fechaIncidentesClmRegAmen = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ipIncidentesClmRegAmen = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.amenazaIncidentesClmRegAmen = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ssooIncidentesClmRegAmen = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.enlacesIncidentesClmRegAmen = new System.Windows.Forms.DataGridViewLinkColumn();
            this.Desinfeccion = new System.Windows.Forms.DataGridViewLinkColumn();
            this.bt1LimpiarHistAmenRegAmen = new System.Windows.Forms.Button();
            this.lbTitRegHisRegAmen = new System.Windows.Forms.Label();
            this.panelBtSalirRegAmen = new System.Windows.Forms.Panel();
            this.btSalirRegAmen = new System.Windows.Forms.Button();
            this.panelInicio = new System.Windows.Forms.FlowLayoutPanel();
            this.panelCabeceraInicio = new System.Windows.Forms.Panel();
            this.panelBtnCabeceraInicio = new System.Windows.Forms.Panel();
            this.btCabeceraInicioInfo = new System.Windows.Forms.Button();
            this.btCabeceraInicioConf = new System.Windows.Forms.Button();
            this.pbCabeceraInicio = new System.Windows.Forms.PictureBox();
            this.panelInfoServicioInicio = new System.Windows.Forms.Panel();
            this.lblInfoServicioInicio = new System.Windows.Forms.Label();
            this.lblDescServicioInicio = new System.Windows.Forms.LinkLabel();
            this.panelEstadoContenedorInicio = new AntiBotnetAddonIE.Forms.FormularioPrincipal.PanelDobleBuffer();
            this.panelEstadoSinInfoInicio = new AntiBotnetAddonIE.Forms.FormularioPrincipal.PanelDobleBuffer();
            this.panelEstadoSinInfoCabeceraInicio = new AntiBotnetAddonIE.Forms.FormularioPrincipal.PanelDobleBuffer();
            this.lblEstadoSinInfoInicio = new System.Windows.Forms.Label();
            this.pbEstadoSinInfoInicio = new System.Windows.Forms.PictureBox();
            this.panelEstadoErrorConexionInicio = new AntiBotnetAddonIE.Forms.FormularioPrincipal.PanelDobleBuffer();
            this.panelCabeceraEstadoErrorConInicio = new AntiBotnetAddonIE.Forms.FormularioPrincipal.PanelDobleBuffer();
            this.lblCabeceraEstadoErrorConInicio = new System.Windows.Forms.Label();
            this.pbEstadoErrorConInicio = new System.Windows.Forms.PictureBox();
            this.panelEstadoAmenInicio = new AntiBotnetAddonIE.Forms.FormularioPrincipal.PanelDobleBuffer();
            this.panelEstadoAmenInfoAmpliadaInicio = new AntiBotnetAddonIE.Forms.FormularioPrincipal.PanelDobleBuffer();
            this.lbl2EstadoAmenInfoAmpliadaInicio = new System.Windows.Forms.LinkLabel();
            this.lbl1EstadoAmenInfoAmpliadaInicio = new System.Windows.Forms.LinkLabel();
            this.lblAmpliaInfoEstadoAmenInicio = new System.Windows.Forms.Label();
            this.panelCabeceraEstadoAmenInicio = new AntiBotnetAddonIE.Forms.FormularioPrincipal.PanelDobleBuffer();
            this.lblCabeceraEstadoAmenInicio = new System.Windows.Forms.Label();
            this.pbEstadoAmenInicio = new System.Windows.Forms.PictureBox();
            this.panelEstadoPluginDesInicio = new AntiBotnetAddonIE.Forms.FormularioPrincipal.PanelDobleBuffer();
            this.panelCabeceraEstadoPluginDesInicio = new AntiBotnetAddonIE.Forms.FormularioPrincipal.PanelDobleBuffer();
            this.lblPluginDescInicio = new System.Windows.Forms.LinkLabel();
            this.pbEstadoPluginDesInicio = new System.Windows.Forms.PictureBox();
            this.panelEstadoPositivoInicio = new AntiBotnetAddonIE.Forms.FormularioPrincipal.PanelDobleBuffer();
            this.panelEstadoPositivoInfoAmpliadaInicio = new AntiBotnetAddonIE.Forms.FormularioPrincipal.PanelDobleBuffer();
            this.lblEstadoPositivoInfoAmpliadaInicio = new System.Windows.Forms.LinkLabel();
            this.lblAmpliaInfoEstadoPositivoInicio = new System.Windows.Forms.Label();
            this.panelEstadoPositivoCabeceraInicio = new AntiBotnetAddonIE.Forms.FormularioPrincipal.PanelDobleBuffer();
            this.lblEstadoPositivoCabeceraInicio = new System.Windows.Forms.Label();
            this.pbEstadoPositivoInicio = new System.Windows.Forms.PictureBox();
            this.panelEstadoNegativoInicio = new AntiBotnetAddonIE.Forms.FormularioPrincipal.PanelDobleBuffer();
            this.panelEstadoNegativoInfoAmpliadaInicio = new AntiBotnetAddonIE.Forms.FormularioPrincipal.PanelDobleBuffer();
            this.lbl2EstadoNegativoInfoAmpliadaInicio = new System.Windows.Forms.LinkLabel();
            this.lbl1EstadoNegativoInfoAmpliadaInicio = new System.Windows.Forms.LinkLabel();
            this.lblAmpliaInfoEstadoNegativoInicio = new System.Windows.Forms.Label();
            this.panelEstadoNegativoCabeceraInicio = new AntiBotnetAddonIE.Forms.FormularioPrincipal.PanelDobleBuffer();
            this.lblEstadoNegativoCabeceraInicio = new System.Windows.Forms.Label();
            this.pbEstadoNegativoInicio = new System.Windows.Forms.PictureBox();
            this.panelTablaIncidentesInicio = new System.Windows.Forms.Panel();
            this.dgvIncidentes = new System.Windows.Forms.DataGridView();
            this.fechaIncidentesClmInicio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ipIncidentesClmInicio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.amenazaIncidentesClmInicio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ssooIncidentesClmInicio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.enlacesClmIncidentesInicio = new System.Windows.Forms.DataGridViewLinkColumn();
            this.Información = new System.Windows.Forms.DataGridViewLinkColumn();
            this.lblRegistroIncidentesInicio = new System.Windows.Forms.Label();
            this.panelBtRegAmenazas = new System.Windows.Forms.Panel();
            this.btRegAmen = new System.Windows.Forms.Button();
            this.panelInferiorInicio = new System.Windows.Forms.Panel();
            this.lb3FinalInicio = new System.Windows.Forms.LinkLabel();
            this.lb2FinalInicio = new System.Windows.Forms.LinkLabel();
            this.lb1FinalInicio = new System.Windows.Forms.LinkLabel();
            this.pbSeparadorFinalInicio = new System.Windows.Forms.PictureBox();
            this.panelContenedorGlobal.SuspendLayout();
            this.panelConfiguracion.SuspendLayout();
            this.panelCabConf.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb2CabConf)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb1CabConf)).BeginInit();
            this.panelConActConf.SuspendLayout();
            this.panelChActConf.SuspendLayout();
            this.panelTxtFondoConf.SuspendLayout();
            this.panelBtSalirconf.SuspendLayout();
            this.panelRegistroAmenazas.SuspendLayout();
            this.panelCabRegAmen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb2CabRegAmen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb1CabRegAmen)).BeginInit();
            this.panelRegHistRegAmen.SuspendLayout();
            this.panelFondoRegHistRegAmen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRegAmen)).BeginInit();
            this.panelBtSalirRegAmen.SuspendLayout();
            this.panelInicio.SuspendLayout();
            this.panelCabeceraInicio.SuspendLayout();
            this.panelBtnCabeceraInicio.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCabeceraInicio)).BeginInit();
            this.panelInfoServicioInicio.SuspendLayout();
            this.panelEstadoContenedorInicio.SuspendLayout();
            this.panelEstadoSinInfoInicio.SuspendLayout();
            this.panelEstadoSinInfoCabeceraInicio.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbEstadoSinInfoInicio)).BeginInit();
            this.panelEstadoErrorConexionInicio.SuspendLayout();
            this.panelCabeceraEstadoErrorConInicio.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbEstadoErrorConInicio)).BeginInit();
            this.panelEstadoAmenInicio.SuspendLayout();
            this.panelEstadoAmenInfoAmpliadaInicio.SuspendLayout();
            this.panelCabeceraEstadoAmenInicio.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbEstadoAmenInicio)).BeginInit();
            this.panelEstadoPluginDesInicio.SuspendLayout();
            this.panelCabeceraEstadoPluginDesInicio.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbEstadoPluginDesInicio)).BeginInit();
            this.panelEstadoPositivoInicio.SuspendLayout();
            this.panelEstadoPositivoInfoAmpliadaInicio.SuspendLayout();
            this.panelEstadoPositivoCabeceraInicio.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbEstadoPositivoInicio)).BeginInit();
            this.panelEstadoNegativoInicio.SuspendLayout();
            this.panelEstadoNegativoInfoAmpliadaInicio.SuspendLayout();
            this.panelEstadoNegativoCabeceraInicio.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbEstadoNegativoInicio)).BeginInit();
            this.panelTablaIncidentesInicio.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIncidentes)).BeginInit();
            this.panelBtRegAmenazas.SuspendLayout();
            this.panelInferiorInicio.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSeparadorFinalInicio)).BeginInit();
            this.SuspendLayout();
            // 
            // panelContenedorGlobal
            // 
            this.panelContenedorGlobal.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelContenedorGlobal.Controls.Add(this.panelInicio);
            this.panelContenedorGlobal.Controls.Add(this.panelRegistroAmenazas);
            this.panelContenedorGlobal.Controls.Add(this.panelConfiguracion);
            this.panelContenedorGlobal.Location = new System.Drawing.Point(0, 0);
            this.panelContenedorGlobal.Margin = new System.Windows.Forms.Padding(0);
            this.panelContenedorGlobal.Name = "panelContenedorGlobal";
            this.panelContenedorGlobal.Size = new System.Drawing.Size(680, 750);
            this.panelContenedorGlobal.TabIndex = 0;
            // 
            // panelConfiguracion
            // 
            this.panelConfiguracion.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelConfiguracion.Controls.Add(this.panelCabConf);
            this.panelConfiguracion.Controls.Add(this.panelConActConf);
            this.panelConfiguracion.Controls.Add(this.panelChActConf);
            this.panelConfiguracion.Controls.Add(this.panelTxtFondoConf);
            this.panelConfiguracion.Controls.Add(this.panelBtSalirconf);
            this.panelConfiguracion.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panelConfiguracion.Font = new System.Drawing.Font("Arial", 9.75F);
            this.panelConfiguracion.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.panelConfiguracion.Location = new System.Drawing.Point(0, 0);
            this.panelConfiguracion.Margin = new System.Windows.Forms.Padding(0);
            this.panelConfiguracion.Name = "panelConfiguracion";
            this.panelConfiguracion.Size = new System.Drawing.Size(680, 750);
            this.panelConfiguracion.TabIndex = 1;
            // 
            // panelCabConf
            // 
            this.panelCabConf.Controls.Add(this.pb2CabConf);
            this.panelCabConf.Controls.Add(this.pb1CabConf);
            this.panelCabConf.Location = new System.Drawing.Point(0, 0);
            this.panelCabConf.Margin = new System.Windows.Forms.Padding(0);
            this.panelCabConf.Name = "panelCabConf";
            this.panelCabConf.Size = new System.Drawing.Size(680, 120);
            this.panelCabConf.TabIndex = 1;
            // 
            // pb2CabConf
            // 
            this.pb2CabConf.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pb2CabConf.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pb2CabConf.Image = global::AntiBotnetAddonIE.Resources.Icons.osi_logo;
            this.pb2CabConf.Location = new System.Drawing.Point(550, 20);
            this.pb2CabConf.Margin = new System.Windows.Forms.Padding(0);
            this.pb2CabConf.Name = "pb2CabConf";
            this.pb2CabConf.Size = new System.Drawing.Size(115, 64);
            this.pb2CabConf.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pb2CabConf.TabIndex = 2;
            this.pb2CabConf.TabStop = false;
            this.pb2CabConf.Click += new System.EventHandler(this.Pb2CabConfClick);
            // 
            // pb1CabConf
            // 
            this.pb1CabConf.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pb1CabConf.Image = global::AntiBotnetAddonIE.Resources.Icons.image004;
            this.pb1CabConf.Location = new System.Drawing.Point(0, 0);
            this.pb1CabConf.Margin = new System.Windows.Forms.Padding(0);
            this.pb1CabConf.Name = "pb1CabConf";
            this.pb1CabConf.Size = new System.Drawing.Size(340, 120);
            this.pb1CabConf.TabIndex = 1;
            this.pb1CabConf.TabStop = false;
            // 
            // panelConActConf
            // 
            this.panelConActConf.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panelConActConf.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelConActConf.Controls.Add(this.rbDesConActConf);
            this.panelConActConf.Controls.Add(this.rbActConActConf);
            this.panelConActConf.Controls.Add(this.lblTxtConActConf);
            this.panelConActConf.Controls.Add(this.lblTitConActConf);
            this.panelConActConf.Font = new System.Drawing.Font("Arial", 9.75F);
            this.panelConActConf.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.panelConActConf.Location = new System.Drawing.Point(10, 130);
            this.panelConActConf.Margin = new System.Windows.Forms.Padding(10);
            this.panelConActConf.Name = "panelConActConf";
            this.panelConActConf.Size = new System.Drawing.Size(640, 120);
            this.panelConActConf.TabIndex = 2;
            // 
            // rbDesConActConf
            // 
            this.rbDesConActConf.AutoSize = true;
            this.rbDesConActConf.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbDesConActConf.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.rbDesConActConf.Location = new System.Drawing.Point(100, 80);
            this.rbDesConActConf.Name = "rbDesConActConf";
            this.rbDesConActConf.Size = new System.Drawing.Size(103, 20);
            this.rbDesConActConf.TabIndex = 3;
            this.rbDesConActConf.TabStop = true;
            this.rbDesConActConf.Text = "Desactivado";
            this.rbDesConActConf.UseVisualStyleBackColor = true;
            this.rbDesConActConf.CheckedChanged += new System.EventHandler(this.RbActivarDesactivarCheckedChanged);
            // 
            // rbActConActConf
            // 
            this.rbActConActConf.AutoSize = true;
            this.rbActConActConf.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbActConActConf.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.rbActConActConf.Location = new System.Drawing.Point(10, 80);
            this.rbActConActConf.Margin = new System.Windows.Forms.Padding(0);
            this.rbActConActConf.Name = "rbActConActConf";
            this.rbActConActConf.Size = new System.Drawing.Size(81, 20);
            this.rbActConActConf.TabIndex = 2;
            this.rbActConActConf.TabStop = true;
            this.rbActConActConf.Text = "Activado";
            this.rbActConActConf.UseVisualStyleBackColor = true;
            this.rbActConActConf.CheckedChanged += new System.EventHandler(this.RbActivarDesactivarCheckedChanged);
            // 
            // lblTxtConActConf
            // 
            this.lblTxtConActConf.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.lblTxtConActConf.Location = new System.Drawing.Point(10, 40);
            this.lblTxtConActConf.Margin = new System.Windows.Forms.Padding(10);
            this.lblTxtConActConf.Name = "lblTxtConActConf";
            this.lblTxtConActConf.Size = new System.Drawing.Size(620, 41);
            this.lblTxtConActConf.TabIndex = 1;
            this.lblTxtConActConf.Text = "Esta opción permite controlar si deseas que el servicio de chequeo se ejecute per" +
                "iódicamente mientras navegas con Internet Explorer o quieres desactivarlo.";
            // 
            // lblTitConActConf
            // 
            this.lblTitConActConf.BackColor = System.Drawing.Color.FromArgb(245, 126, 46);
            this.lblTitConActConf.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblTitConActConf.Font = new System.Drawing.Font("Arial Black", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitConActConf.ForeColor = System.Drawing.Color.White;
            this.lblTitConActConf.Location = new System.Drawing.Point(0, 5);
            this.lblTitConActConf.Margin = new System.Windows.Forms.Padding(0);
            this.lblTitConActConf.Name = "lblTitConActConf";
            this.lblTitConActConf.Size = new System.Drawing.Size(200, 25);
            this.lblTitConActConf.TabIndex = 0;
            this.lblTitConActConf.Text = "Chequeo de conexión";
            this.lblTitConActConf.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelChActConf
            // 
            this.panelChActConf.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panelChActConf.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelChActConf.Controls.Add(this.rb1ChConActConf);
            this.panelChActConf.Controls.Add(this.rb30ChConActConf);
            this.panelChActConf.Controls.Add(this.rb15ChConActConf);
            this.panelChActConf.Controls.Add(this.lbTxtChActConf);
            this.panelChActConf.Controls.Add(this.lbTitChActConf);
            this.panelChActConf.Font = new System.Drawing.Font("Arial", 9.75F);
            this.panelChActConf.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.panelChActConf.Location = new System.Drawing.Point(10, 270);
            this.panelChActConf.Margin = new System.Windows.Forms.Padding(10);
            this.panelChActConf.Name = "panelChActConf";
            this.panelChActConf.Size = new System.Drawing.Size(640, 120);
            this.panelChActConf.TabIndex = 4;
            // 
            // rb1ChConActConf
            // 
            this.rb1ChConActConf.AutoSize = true;
            this.rb1ChConActConf.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rb1ChConActConf.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.rb1ChConActConf.Location = new System.Drawing.Point(150, 80);
            this.rb1ChConActConf.Name = "rb1ChConActConf";
            this.rb1ChConActConf.Size = new System.Drawing.Size(66, 20);
            this.rb1ChConActConf.TabIndex = 4;
            this.rb1ChConActConf.TabStop = true;
            this.rb1ChConActConf.Text = "1 hora";
            this.rb1ChConActConf.UseVisualStyleBackColor = true;
            this.rb1ChConActConf.CheckedChanged += new System.EventHandler(this.RbFrecuenciaCheckedChanged);
            // 
            // rb30ChConActConf
            // 
            this.rb30ChConActConf.AutoSize = true;
            this.rb30ChConActConf.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rb30ChConActConf.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.rb30ChConActConf.Location = new System.Drawing.Point(80, 80);
            this.rb30ChConActConf.Name = "rb30ChConActConf";
            this.rb30ChConActConf.Size = new System.Drawing.Size(72, 20);
            this.rb30ChConActConf.TabIndex = 3;
            this.rb30ChConActConf.TabStop = true;
            this.rb30ChConActConf.Text = "30 min.";
            this.rb30ChConActConf.UseVisualStyleBackColor = true;
            this.rb30ChConActConf.CheckedChanged += new System.EventHandler(this.RbFrecuenciaCheckedChanged);
            // 
            // rb15ChConActConf
            // 
            this.rb15ChConActConf.AutoSize = true;
            this.rb15ChConActConf.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rb15ChConActConf.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.rb15ChConActConf.Location = new System.Drawing.Point(10, 80);
            this.rb15ChConActConf.Margin = new System.Windows.Forms.Padding(0);
            this.rb15ChConActConf.Name = "rb15ChConActConf";
            this.rb15ChConActConf.Size = new System.Drawing.Size(72, 20);
            this.rb15ChConActConf.TabIndex = 2;
            this.rb15ChConActConf.TabStop = true;
            this.rb15ChConActConf.Text = "15 min.";
            this.rb15ChConActConf.UseVisualStyleBackColor = true;
            this.rb15ChConActConf.CheckedChanged += new System.EventHandler(this.RbFrecuenciaCheckedChanged);
            // 
            // lbTxtChActConf
            // 
            this.lbTxtChActConf.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.lbTxtChActConf.Location = new System.Drawing.Point(10, 40);
            this.lbTxtChActConf.Margin = new System.Windows.Forms.Padding(10);
            this.lbTxtChActConf.Name = "lbTxtChActConf";
            this.lbTxtChActConf.Size = new System.Drawing.Size(620, 41);
            this.lbTxtChActConf.TabIndex = 1;
            this.lbTxtChActConf.Text = "Esta opción permite controlar la periodicidad con la que se contrasta tu dirección" +
                " IP contra la base de datos de botnets de la PFU.";
            // 
            // lbTitChActConf
            // 
            this.lbTitChActConf.BackColor = System.Drawing.Color.FromArgb(245, 126, 46);
            this.lbTitChActConf.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbTitChActConf.Font = new System.Drawing.Font("Arial Black", 9.75F, System.Drawing.FontStyle.Bold);
            this.lbTitChActConf.ForeColor = System.Drawing.Color.White;
            this.lbTitChActConf.Location = new System.Drawing.Point(0, 5);
            this.lbTitChActConf.Margin = new System.Windows.Forms.Padding(0);
            this.lbTitChActConf.Name = "lbTitChActConf";
            this.lbTitChActConf.Size = new System.Drawing.Size(200, 25);
            this.lbTitChActConf.TabIndex = 0;
            this.lbTitChActConf.Text = "Intervalo de chequeo";
            this.lbTitChActConf.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelTxtFondoConf
            // 
            this.panelTxtFondoConf.Controls.Add(this.lb2FondoConf);
            this.panelTxtFondoConf.Controls.Add(this.lb1FondoConf);
            this.panelTxtFondoConf.Location = new System.Drawing.Point(10, 410);
            this.panelTxtFondoConf.Margin = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.panelTxtFondoConf.Name = "panelTxtFondoConf";
            this.panelTxtFondoConf.Size = new System.Drawing.Size(650, 190);
            this.panelTxtFondoConf.TabIndex = 5;
            // 
            // lb2FondoConf
            // 
            this.lb2FondoConf.LinkArea = new System.Windows.Forms.LinkArea(149, 38);
            this.lb2FondoConf.Location = new System.Drawing.Point(10, 65);
            this.lb2FondoConf.Margin = new System.Windows.Forms.Padding(10, 0, 10, 10);
            this.lb2FondoConf.Name = "lb2FondoConf";
            this.lb2FondoConf.Size = new System.Drawing.Size(630, 120);
            this.lb2FondoConf.TabIndex = 1;
            this.lb2FondoConf.TabStop = true;
            this.lb2FondoConf.Text = resources.GetString("lb2FondoConf.Text");
            this.lb2FondoConf.UseCompatibleTextRendering = true;
            this.lb2FondoConf.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Lb2FondoConfLinkClicked);
            // 
            // lb1FondoConf
            // 
            this.lb1FondoConf.LinkArea = new System.Windows.Forms.LinkArea(154, 41);
            this.lb1FondoConf.Location = new System.Drawing.Point(10, 10);
            this.lb1FondoConf.Margin = new System.Windows.Forms.Padding(10, 0, 10, 10);
            this.lb1FondoConf.Name = "lb1FondoConf";
            this.lb1FondoConf.Size = new System.Drawing.Size(630, 45);
            this.lb1FondoConf.TabIndex = 0;
            this.lb1FondoConf.TabStop = true;
            this.lb1FondoConf.Text = "Este plugin ha sido desarrollado por el Agencia Ficticia de Ejemplos Digitales (A" +
                "FED) como complemento a los servicios AntiBotnet englobados dentro de la Platafo" +
                "rma Ficticia de Usuarios Web (PFU).";
            this.lb1FondoConf.UseCompatibleTextRendering = true;
            this.lb1FondoConf.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Lb1FondoConfLinkClicked);
            // 
            // panelBtSalirconf
            // 
            this.panelBtSalirconf.Controls.Add(this.btSalConf);
            this.panelBtSalirconf.Location = new System.Drawing.Point(0, 600);
            this.panelBtSalirconf.Margin = new System.Windows.Forms.Padding(0);
            this.panelBtSalirconf.Name = "panelBtSalirconf";
            this.panelBtSalirconf.Size = new System.Drawing.Size(660, 55);
            this.panelBtSalirconf.TabIndex = 6;
            // 
            // btSalConf
            // 
            this.btSalConf.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btSalConf.FlatAppearance.BorderSize = 0;
            this.btSalConf.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btSalConf.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btSalConf.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btSalConf.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btSalConf.ForeColor = System.Drawing.Color.White;
            this.btSalConf.Image = global::AntiBotnetAddonIE.Resources.Icons.button_salir;
            this.btSalConf.Location = new System.Drawing.Point(10, 5);
            this.btSalConf.Margin = new System.Windows.Forms.Padding(0);
            this.btSalConf.Name = "btSalConf";
            this.btSalConf.Size = new System.Drawing.Size(201, 39);
            this.btSalConf.TabIndex = 0;
            this.btSalConf.Text = "Salir de la configuración";
            this.btSalConf.UseVisualStyleBackColor = true;
            this.btSalConf.Click += new System.EventHandler(this.BtSalConfClick);
            this.btSalConf.MouseEnter += new System.EventHandler(this.BtSalConfMouseEnter);
            this.btSalConf.MouseLeave += new System.EventHandler(this.BtSalConfMouseLeave);
            // 
            // panelRegistroAmenazas
            // 
            this.panelRegistroAmenazas.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelRegistroAmenazas.Controls.Add(this.panelCabRegAmen);
            this.panelRegistroAmenazas.Controls.Add(this.panelRegHistRegAmen);
            this.panelRegistroAmenazas.Controls.Add(this.panelBtSalirRegAmen);
            this.panelRegistroAmenazas.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panelRegistroAmenazas.Location = new System.Drawing.Point(0, 0);
            this.panelRegistroAmenazas.Margin = new System.Windows.Forms.Padding(0);
            this.panelRegistroAmenazas.Name = "panelRegistroAmenazas";
            this.panelRegistroAmenazas.Size = new System.Drawing.Size(680, 750);
            this.panelRegistroAmenazas.TabIndex = 2;
            // 
            // panelCabRegAmen
            // 
            this.panelCabRegAmen.Controls.Add(this.pb2CabRegAmen);
            this.panelCabRegAmen.Controls.Add(this.pb1CabRegAmen);
            this.panelCabRegAmen.Location = new System.Drawing.Point(3, 3);
            this.panelCabRegAmen.Name = "panelCabRegAmen";
            this.panelCabRegAmen.Size = new System.Drawing.Size(680, 140);
            this.panelCabRegAmen.TabIndex = 0;
            // 
            // pb2CabRegAmen
            // 
            this.pb2CabRegAmen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pb2CabRegAmen.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pb2CabRegAmen.Image = global::AntiBotnetAddonIE.Resources.Icons.osi_logo;
            this.pb2CabRegAmen.Location = new System.Drawing.Point(550, 20);
            this.pb2CabRegAmen.Margin = new System.Windows.Forms.Padding(0);
            this.pb2CabRegAmen.Name = "pb2CabRegAmen";
            this.pb2CabRegAmen.Size = new System.Drawing.Size(115, 64);
            this.pb2CabRegAmen.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pb2CabRegAmen.TabIndex = 3;
            this.pb2CabRegAmen.TabStop = false;
            this.pb2CabRegAmen.Click += new System.EventHandler(this.Pb2CabRegAmenClick);
            // 
            // pb1CabRegAmen
            // 
            this.pb1CabRegAmen.Image = global::AntiBotnetAddonIE.Resources.Icons.registro_amenazas;
            this.pb1CabRegAmen.Location = new System.Drawing.Point(10, 10);
            this.pb1CabRegAmen.Margin = new System.Windows.Forms.Padding(10);
            this.pb1CabRegAmen.Name = "pb1CabRegAmen";
            this.pb1CabRegAmen.Size = new System.Drawing.Size(300, 120);
            this.pb1CabRegAmen.TabIndex = 0;
            this.pb1CabRegAmen.TabStop = false;
            // 
            // panelRegHistRegAmen
            // 
            this.panelRegHistRegAmen.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panelRegHistRegAmen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelRegHistRegAmen.Controls.Add(this.panelFondoRegHistRegAmen);
            this.panelRegHistRegAmen.Controls.Add(this.dgvRegAmen);
            this.panelRegHistRegAmen.Controls.Add(this.bt1LimpiarHistAmenRegAmen);
            this.panelRegHistRegAmen.Controls.Add(this.lbTitRegHisRegAmen);
            this.panelRegHistRegAmen.Font = new System.Drawing.Font("Arial", 9.75F);
            this.panelRegHistRegAmen.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.panelRegHistRegAmen.Location = new System.Drawing.Point(10, 156);
            this.panelRegHistRegAmen.Margin = new System.Windows.Forms.Padding(10);
            this.panelRegHistRegAmen.MaximumSize = new System.Drawing.Size(640, 482);
            this.panelRegHistRegAmen.MinimumSize = new System.Drawing.Size(640, 482);
            this.panelRegHistRegAmen.Name = "panelRegHistRegAmen";
            this.panelRegHistRegAmen.Size = new System.Drawing.Size(640, 482);
            this.panelRegHistRegAmen.TabIndex = 3;
            // 
            // panelFondoRegHistRegAmen
            // 
            this.panelFondoRegHistRegAmen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelFondoRegHistRegAmen.Controls.Add(this.bt2LimpiarHistAmenRegAmen);
            this.panelFondoRegHistRegAmen.Location = new System.Drawing.Point(0, 420);
            this.panelFondoRegHistRegAmen.Margin = new System.Windows.Forms.Padding(0);
            this.panelFondoRegHistRegAmen.Name = "panelFondoRegHistRegAmen";
            this.panelFondoRegHistRegAmen.Size = new System.Drawing.Size(640, 60);
            this.panelFondoRegHistRegAmen.TabIndex = 5;
            // 
            // bt2LimpiarHistAmenRegAmen
            // 
            this.bt2LimpiarHistAmenRegAmen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bt2LimpiarHistAmenRegAmen.BackColor = System.Drawing.Color.WhiteSmoke;
            this.bt2LimpiarHistAmenRegAmen.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bt2LimpiarHistAmenRegAmen.FlatAppearance.BorderSize = 0;
            this.bt2LimpiarHistAmenRegAmen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.bt2LimpiarHistAmenRegAmen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.bt2LimpiarHistAmenRegAmen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt2LimpiarHistAmenRegAmen.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt2LimpiarHistAmenRegAmen.ForeColor = System.Drawing.Color.FromArgb(245, 126, 46);
            this.bt2LimpiarHistAmenRegAmen.Image = global::AntiBotnetAddonIE.Resources.Icons.button_conf_grey;
            this.bt2LimpiarHistAmenRegAmen.Location = new System.Drawing.Point(390, 10);
            this.bt2LimpiarHistAmenRegAmen.Margin = new System.Windows.Forms.Padding(0);
            this.bt2LimpiarHistAmenRegAmen.Name = "bt2LimpiarHistAmenRegAmen";
            this.bt2LimpiarHistAmenRegAmen.Size = new System.Drawing.Size(221, 39);
            this.bt2LimpiarHistAmenRegAmen.TabIndex = 2;
            this.bt2LimpiarHistAmenRegAmen.Text = "Limpiar historial de amenazas";
            this.bt2LimpiarHistAmenRegAmen.UseVisualStyleBackColor = false;
            this.bt2LimpiarHistAmenRegAmen.Click += new System.EventHandler(this.BtLimpiarHistoricoRegistroAmenazasClick);
            this.bt2LimpiarHistAmenRegAmen.MouseEnter += new System.EventHandler(this.Bt2LimpiarHistAmenRegAmenMouseEnter);
            this.bt2LimpiarHistAmenRegAmen.MouseLeave += new System.EventHandler(this.Bt2LimpiarHistAmenRegAmenMouseLeave);
            // 
            // dgvRegAmen
            // 
            this.dgvRegAmen.AllowUserToAddRows = false;
            this.dgvRegAmen.AllowUserToDeleteRows = false;
            this.dgvRegAmen.AllowUserToResizeColumns = false;
            this.dgvRegAmen.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(245, 126, 46);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.FromArgb(245, 126, 46);
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvRegAmen.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvRegAmen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvRegAmen.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvRegAmen.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dgvRegAmen.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(245, 126, 46);
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 9.75F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(245, 126, 46);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvRegAmen.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvRegAmen.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRegAmen.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.fechaIncidentesClmRegAmen,
            this.ipIncidentesClmRegAmen,
            this.amenazaIncidentesClmRegAmen,
            this.ssooIncidentesClmRegAmen,
            this.enlacesIncidentesClmRegAmen,
            this.Desinfeccion});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 9.75F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.FromArgb(245, 126, 46);
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvRegAmen.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgvRegAmen.EnableHeadersVisualStyles = false;
            this.dgvRegAmen.GridColor = System.Drawing.Color.FromArgb(245, 126, 46);
            this.dgvRegAmen.Location = new System.Drawing.Point(10, 75);
            this.dgvRegAmen.Margin = new System.Windows.Forms.Padding(10);
            this.dgvRegAmen.MaximumSize = new System.Drawing.Size(620, 320);
            this.dgvRegAmen.MinimumSize = new System.Drawing.Size(620, 320);
            this.dgvRegAmen.MultiSelect = false;
            this.dgvRegAmen.Name = "dgvRegAmen";
            this.dgvRegAmen.ReadOnly = true;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Arial", 9.75F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvRegAmen.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvRegAmen.RowHeadersVisible = false;
            this.dgvRegAmen.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvRegAmen.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvRegAmen.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvRegAmen.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.Color.White;
            this.dgvRegAmen.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.dgvRegAmen.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.White;
            this.dgvRegAmen.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.dgvRegAmen.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvRegAmen.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvRegAmen.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvRegAmen.Size = new System.Drawing.Size(620, 320);
            this.dgvRegAmen.TabIndex = 4;
            this.dgvRegAmen.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ContenidoDataGridViewClick);
            // 
            // fechaIncidentesClmRegAmen
            // 
            this.fechaIncidentesClmRegAmen.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.fechaIncidentesClmRegAmen.DefaultCellStyle = dataGridViewCellStyle6;
            this.fechaIncidentesClmRegAmen.FillWeight = 80F;
            this.fechaIncidentesClmRegAmen.HeaderText = "Fecha";
            this.fechaIncidentesClmRegAmen.Name = "fechaIncidentesClmRegAmen";
            this.fechaIncidentesClmRegAmen.ReadOnly = true;
            this.fechaIncidentesClmRegAmen.Width = 110;
            // 
            // ipIncidentesClmRegAmen
            // 
            this.ipIncidentesClmRegAmen.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ipIncidentesClmRegAmen.DefaultCellStyle = dataGridViewCellStyle7;
            this.ipIncidentesClmRegAmen.FillWeight = 80F;
            this.ipIncidentesClmRegAmen.HeaderText = "IP";
            this.ipIncidentesClmRegAmen.Name = "ipIncidentesClmRegAmen";
            this.ipIncidentesClmRegAmen.ReadOnly = true;
            this.ipIncidentesClmRegAmen.Width = 116;
            // 
            // amenazaIncidentesClmRegAmen
            // 
            this.amenazaIncidentesClmRegAmen.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.amenazaIncidentesClmRegAmen.DefaultCellStyle = dataGridViewCellStyle8;
            this.amenazaIncidentesClmRegAmen.HeaderText = "Amenaza";
            this.amenazaIncidentesClmRegAmen.Name = "amenazaIncidentesClmRegAmen";
            this.amenazaIncidentesClmRegAmen.ReadOnly = true;
            this.amenazaIncidentesClmRegAmen.Width = 115;
            // 
            // ssooIncidentesClmRegAmen
            // 
            this.ssooIncidentesClmRegAmen.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ssooIncidentesClmRegAmen.DefaultCellStyle = dataGridViewCellStyle9;
            this.ssooIncidentesClmRegAmen.FillWeight = 90F;
            this.ssooIncidentesClmRegAmen.HeaderText = "SSOO";
            this.ssooIncidentesClmRegAmen.Name = "ssooIncidentesClmRegAmen";
            this.ssooIncidentesClmRegAmen.ReadOnly = true;
            this.ssooIncidentesClmRegAmen.Width = 90;
            // 
            // enlacesIncidentesClmRegAmen
            // 
            this.enlacesIncidentesClmRegAmen.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.enlacesIncidentesClmRegAmen.DefaultCellStyle = dataGridViewCellStyle10;
            this.enlacesIncidentesClmRegAmen.HeaderText = "Desinfección";
            this.enlacesIncidentesClmRegAmen.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.enlacesIncidentesClmRegAmen.Name = "enlacesIncidentesClmRegAmen";
            this.enlacesIncidentesClmRegAmen.ReadOnly = true;
            this.enlacesIncidentesClmRegAmen.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.enlacesIncidentesClmRegAmen.Text = "Desinfección";
            this.enlacesIncidentesClmRegAmen.Width = 90;
            // 
            // Desinfeccion
            // 
            this.Desinfeccion.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Desinfeccion.DefaultCellStyle = dataGridViewCellStyle11;
            this.Desinfeccion.HeaderText = "Información";
            this.Desinfeccion.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.Desinfeccion.Name = "Desinfeccion";
            this.Desinfeccion.ReadOnly = true;
            this.Desinfeccion.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Desinfeccion.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Desinfeccion.Text = "Información";
            this.Desinfeccion.Width = 85;
            // 
            // bt1LimpiarHistAmenRegAmen
            // 
            this.bt1LimpiarHistAmenRegAmen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt1LimpiarHistAmenRegAmen.BackColor = System.Drawing.Color.WhiteSmoke;
            this.bt1LimpiarHistAmenRegAmen.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bt1LimpiarHistAmenRegAmen.FlatAppearance.BorderSize = 0;
            this.bt1LimpiarHistAmenRegAmen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.bt1LimpiarHistAmenRegAmen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.bt1LimpiarHistAmenRegAmen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt1LimpiarHistAmenRegAmen.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt1LimpiarHistAmenRegAmen.ForeColor = System.Drawing.Color.FromArgb(245, 126, 46);
            this.bt1LimpiarHistAmenRegAmen.Image = global::AntiBotnetAddonIE.Resources.Icons.button_conf_grey;
            this.bt1LimpiarHistAmenRegAmen.Location = new System.Drawing.Point(390, 20);
            this.bt1LimpiarHistAmenRegAmen.Margin = new System.Windows.Forms.Padding(0);
            this.bt1LimpiarHistAmenRegAmen.Name = "bt1LimpiarHistAmenRegAmen";
            this.bt1LimpiarHistAmenRegAmen.Size = new System.Drawing.Size(221, 39);
            this.bt1LimpiarHistAmenRegAmen.TabIndex = 1;
            this.bt1LimpiarHistAmenRegAmen.Text = "Limpiar historial de amenazas";
            this.bt1LimpiarHistAmenRegAmen.UseVisualStyleBackColor = false;
            this.bt1LimpiarHistAmenRegAmen.Click += new System.EventHandler(this.BtLimpiarHistoricoRegistroAmenazasClick);
            this.bt1LimpiarHistAmenRegAmen.MouseEnter += new System.EventHandler(this.Bt1LimpiarHistAmenRegAmenMouseEnter);
            this.bt1LimpiarHistAmenRegAmen.MouseLeave += new System.EventHandler(this.Bt1LimpiarHistAmenRegAmenMouseLeave);
            // 
            // lbTitRegHisRegAmen
            // 
            this.lbTitRegHisRegAmen.BackColor = System.Drawing.Color.FromArgb(245, 126, 46);
            this.lbTitRegHisRegAmen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbTitRegHisRegAmen.Font = new System.Drawing.Font("Arial Black", 9.75F, System.Drawing.FontStyle.Bold);
            this.lbTitRegHisRegAmen.ForeColor = System.Drawing.Color.White;
            this.lbTitRegHisRegAmen.Location = new System.Drawing.Point(0, 5);
            this.lbTitRegHisRegAmen.Margin = new System.Windows.Forms.Padding(0);
            this.lbTitRegHisRegAmen.Name = "lbTitRegHisRegAmen";
            this.lbTitRegHisRegAmen.Size = new System.Drawing.Size(273, 25);
            this.lbTitRegHisRegAmen.TabIndex = 0;
            this.lbTitRegHisRegAmen.Text = "Registro histórico completo";
            this.lbTitRegHisRegAmen.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelBtSalirRegAmen
            // 
            this.panelBtSalirRegAmen.Controls.Add(this.btSalirRegAmen);
            this.panelBtSalirRegAmen.Location = new System.Drawing.Point(0, 648);
            this.panelBtSalirRegAmen.Margin = new System.Windows.Forms.Padding(0);
            this.panelBtSalirRegAmen.Name = "panelBtSalirRegAmen";
            this.panelBtSalirRegAmen.Size = new System.Drawing.Size(660, 55);
            this.panelBtSalirRegAmen.TabIndex = 7;
            // 
            // btSalirRegAmen
            // 
            this.btSalirRegAmen.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btSalirRegAmen.FlatAppearance.BorderSize = 0;
            this.btSalirRegAmen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btSalirRegAmen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btSalirRegAmen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btSalirRegAmen.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btSalirRegAmen.ForeColor = System.Drawing.Color.White;
            this.btSalirRegAmen.Image = global::AntiBotnetAddonIE.Resources.Icons.button_salir;
            this.btSalirRegAmen.Location = new System.Drawing.Point(10, 5);
            this.btSalirRegAmen.Margin = new System.Windows.Forms.Padding(0);
            this.btSalirRegAmen.Name = "btSalirRegAmen";
            this.btSalirRegAmen.Size = new System.Drawing.Size(201, 39);
            this.btSalirRegAmen.TabIndex = 0;
            this.btSalirRegAmen.Text = "Salir del registro histórico";
            this.btSalirRegAmen.UseVisualStyleBackColor = true;
            this.btSalirRegAmen.Click += new System.EventHandler(this.BtSalirRegAmenClick);
            this.btSalirRegAmen.MouseEnter += new System.EventHandler(this.BtSalirRegAmenMouseEnter);
            this.btSalirRegAmen.MouseLeave += new System.EventHandler(this.BtSalirRegAmenMouseLeave);
            // 
            // panelInicio
            // 
            this.panelInicio.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelInicio.Controls.Add(this.panelCabeceraInicio);
            this.panelInicio.Controls.Add(this.panelInfoServicioInicio);
            this.panelInicio.Controls.Add(this.panelEstadoContenedorInicio);
            this.panelInicio.Controls.Add(this.panelTablaIncidentesInicio);
            this.panelInicio.Controls.Add(this.panelBtRegAmenazas);
            this.panelInicio.Controls.Add(this.panelInferiorInicio);
            this.panelInicio.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panelInicio.Font = new System.Drawing.Font("Arial", 9.75F);
            this.panelInicio.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.panelInicio.Location = new System.Drawing.Point(0, 0);
            this.panelInicio.Margin = new System.Windows.Forms.Padding(0);
            this.panelInicio.Name = "panelInicio";
            this.panelInicio.Size = new System.Drawing.Size(680, 750);
            this.panelInicio.TabIndex = 0;
            // 
            // panelCabeceraInicio
            // 
            this.panelCabeceraInicio.Controls.Add(this.panelBtnCabeceraInicio);
            this.panelCabeceraInicio.Controls.Add(this.pbCabeceraInicio);
            this.panelCabeceraInicio.Location = new System.Drawing.Point(0, 0);
            this.panelCabeceraInicio.Margin = new System.Windows.Forms.Padding(0);
            this.panelCabeceraInicio.Name = "panelCabeceraInicio";
            this.panelCabeceraInicio.Size = new System.Drawing.Size(680, 86);
            this.panelCabeceraInicio.TabIndex = 0;
            // 
            // panelBtnCabeceraInicio
            // 
            this.panelBtnCabeceraInicio.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBtnCabeceraInicio.Controls.Add(this.btCabeceraInicioInfo);
            this.panelBtnCabeceraInicio.Controls.Add(this.btCabeceraInicioConf);
            this.panelBtnCabeceraInicio.Location = new System.Drawing.Point(440, 0);
            this.panelBtnCabeceraInicio.Margin = new System.Windows.Forms.Padding(0);
            this.panelBtnCabeceraInicio.Name = "panelBtnCabeceraInicio";
            this.panelBtnCabeceraInicio.Size = new System.Drawing.Size(240, 86);
            this.panelBtnCabeceraInicio.TabIndex = 1;
            // 
            // btCabeceraInicioInfo
            // 
            this.btCabeceraInicioInfo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btCabeceraInicioInfo.FlatAppearance.BorderSize = 0;
            this.btCabeceraInicioInfo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btCabeceraInicioInfo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btCabeceraInicioInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btCabeceraInicioInfo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btCabeceraInicioInfo.ForeColor = System.Drawing.Color.White;
            this.btCabeceraInicioInfo.Image = global::AntiBotnetAddonIE.Resources.Icons.Boton_info;
            this.btCabeceraInicioInfo.Location = new System.Drawing.Point(96, 45);
            this.btCabeceraInicioInfo.Margin = new System.Windows.Forms.Padding(0);
            this.btCabeceraInicioInfo.Name = "btCabeceraInicioInfo";
            this.btCabeceraInicioInfo.Size = new System.Drawing.Size(145, 39);
            this.btCabeceraInicioInfo.TabIndex = 1;
            this.btCabeceraInicioInfo.Text = "     Información";
            this.btCabeceraInicioInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btCabeceraInicioInfo.UseVisualStyleBackColor = true;
            this.btCabeceraInicioInfo.Click += new System.EventHandler(this.BtCabeceraInicioInfoClick);
            this.btCabeceraInicioInfo.MouseEnter += new System.EventHandler(this.BtCabeceraInicioInfoMouseEnter);
            this.btCabeceraInicioInfo.MouseLeave += new System.EventHandler(this.BtCabeceraInicioInfoMouseLeave);
            // 
            // btCabeceraInicioConf
            // 
            this.btCabeceraInicioConf.BackColor = System.Drawing.Color.White;
            this.btCabeceraInicioConf.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btCabeceraInicioConf.FlatAppearance.BorderSize = 0;
            this.btCabeceraInicioConf.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btCabeceraInicioConf.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btCabeceraInicioConf.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btCabeceraInicioConf.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btCabeceraInicioConf.ForeColor = System.Drawing.Color.White;
            this.btCabeceraInicioConf.Image = global::AntiBotnetAddonIE.Resources.Icons.Boton_conf1;
            this.btCabeceraInicioConf.Location = new System.Drawing.Point(77, 3);
            this.btCabeceraInicioConf.Margin = new System.Windows.Forms.Padding(0);
            this.btCabeceraInicioConf.Name = "btCabeceraInicioConf";
            this.btCabeceraInicioConf.Size = new System.Drawing.Size(164, 39);
            this.btCabeceraInicioConf.TabIndex = 0;
            this.btCabeceraInicioConf.Text = "     Configuración";
            this.btCabeceraInicioConf.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btCabeceraInicioConf.UseVisualStyleBackColor = false;
            this.btCabeceraInicioConf.Click += new System.EventHandler(this.BtCabeceraInicioConfClick);
            this.btCabeceraInicioConf.MouseEnter += new System.EventHandler(this.BtCabeceraInicioConfMouseEnter);
            this.btCabeceraInicioConf.MouseLeave += new System.EventHandler(this.BtCabeceraInicioConfMouseLeave);
            // 
            // pbCabeceraInicio
            // 
            this.pbCabeceraInicio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbCabeceraInicio.Image = global::AntiBotnetAddonIE.Resources.Icons.image003;
            this.pbCabeceraInicio.Location = new System.Drawing.Point(0, 0);
            this.pbCabeceraInicio.Margin = new System.Windows.Forms.Padding(0);
            this.pbCabeceraInicio.Name = "pbCabeceraInicio";
            this.pbCabeceraInicio.Size = new System.Drawing.Size(340, 86);
            this.pbCabeceraInicio.TabIndex = 0;
            this.pbCabeceraInicio.TabStop = false;
            // 
            // panelInfoServicioInicio
            // 
            this.panelInfoServicioInicio.Controls.Add(this.lblInfoServicioInicio);
            this.panelInfoServicioInicio.Controls.Add(this.lblDescServicioInicio);
            this.panelInfoServicioInicio.Location = new System.Drawing.Point(0, 86);
            this.panelInfoServicioInicio.Margin = new System.Windows.Forms.Padding(0);
            this.panelInfoServicioInicio.Name = "panelInfoServicioInicio";
            this.panelInfoServicioInicio.Size = new System.Drawing.Size(650, 90);
            this.panelInfoServicioInicio.TabIndex = 1;
            // 
            // lblInfoServicioInicio
            // 
            this.lblInfoServicioInicio.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfoServicioInicio.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.lblInfoServicioInicio.Location = new System.Drawing.Point(10, 68);
            this.lblInfoServicioInicio.Margin = new System.Windows.Forms.Padding(10);
            this.lblInfoServicioInicio.Name = "lblInfoServicioInicio";
            this.lblInfoServicioInicio.Size = new System.Drawing.Size(620, 20);
            this.lblInfoServicioInicio.TabIndex = 2;
            this.lblInfoServicioInicio.Text = "Último chequeo realizado a las {0}h del {1} con el siguiente resultado:";
            // 
            // lblDescServicioInicio
            // 
            this.lblDescServicioInicio.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblDescServicioInicio.DisabledLinkColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.lblDescServicioInicio.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescServicioInicio.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.lblDescServicioInicio.LinkArea = new System.Windows.Forms.LinkArea(15, 3);
            this.lblDescServicioInicio.Location = new System.Drawing.Point(10, 5);
            this.lblDescServicioInicio.Margin = new System.Windows.Forms.Padding(10);
            this.lblDescServicioInicio.Name = "lblDescServicioInicio";
            this.lblDescServicioInicio.Size = new System.Drawing.Size(620, 70);
            this.lblDescServicioInicio.TabIndex = 1;
            this.lblDescServicioInicio.TabStop = true;
            this.lblDescServicioInicio.Text = resources.GetString("lblDescServicioInicio.Text");
            this.lblDescServicioInicio.UseCompatibleTextRendering = true;
            this.lblDescServicioInicio.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblDescServicioInicioLinkClicked);
            // 
            // panelEstadoContenedorInicio
            // 
            this.panelEstadoContenedorInicio.AutoSize = true;
            this.panelEstadoContenedorInicio.Controls.Add(this.panelEstadoSinInfoInicio);
            this.panelEstadoContenedorInicio.Controls.Add(this.panelEstadoErrorConexionInicio);
            this.panelEstadoContenedorInicio.Controls.Add(this.panelEstadoAmenInicio);
            this.panelEstadoContenedorInicio.Controls.Add(this.panelEstadoPluginDesInicio);
            this.panelEstadoContenedorInicio.Controls.Add(this.panelEstadoPositivoInicio);
            this.panelEstadoContenedorInicio.Controls.Add(this.panelEstadoNegativoInicio);
            this.panelEstadoContenedorInicio.Location = new System.Drawing.Point(0, 176);
            this.panelEstadoContenedorInicio.Margin = new System.Windows.Forms.Padding(0);
            this.panelEstadoContenedorInicio.Name = "panelEstadoContenedorInicio";
            this.panelEstadoContenedorInicio.Size = new System.Drawing.Size(662, 122);
            this.panelEstadoContenedorInicio.TabIndex = 2;
            // 
            // panelEstadoSinInfoInicio
            // 
            this.panelEstadoSinInfoInicio.AutoSize = true;
            this.panelEstadoSinInfoInicio.BackColor = System.Drawing.Color.FromArgb(224, 255, 224);
            this.panelEstadoSinInfoInicio.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelEstadoSinInfoInicio.Controls.Add(this.panelEstadoSinInfoCabeceraInicio);
            this.panelEstadoSinInfoInicio.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.panelEstadoSinInfoInicio.Location = new System.Drawing.Point(10, 10);
            this.panelEstadoSinInfoInicio.Margin = new System.Windows.Forms.Padding(10);
            this.panelEstadoSinInfoInicio.MaximumSize = new System.Drawing.Size(642, 102);
            this.panelEstadoSinInfoInicio.MinimumSize = new System.Drawing.Size(642, 102);
            this.panelEstadoSinInfoInicio.Name = "panelEstadoSinInfoInicio";
            this.panelEstadoSinInfoInicio.Size = new System.Drawing.Size(642, 102);
            this.panelEstadoSinInfoInicio.TabIndex = 2;
            // 
            // panelEstadoSinInfoCabeceraInicio
            // 
            this.panelEstadoSinInfoCabeceraInicio.BackColor = System.Drawing.Color.Transparent;
            this.panelEstadoSinInfoCabeceraInicio.Controls.Add(this.lblEstadoSinInfoInicio);
            this.panelEstadoSinInfoCabeceraInicio.Controls.Add(this.pbEstadoSinInfoInicio);
            this.panelEstadoSinInfoCabeceraInicio.Location = new System.Drawing.Point(10, 10);
            this.panelEstadoSinInfoCabeceraInicio.Margin = new System.Windows.Forms.Padding(10);
            this.panelEstadoSinInfoCabeceraInicio.Name = "panelEstadoSinInfoCabeceraInicio";
            this.panelEstadoSinInfoCabeceraInicio.Size = new System.Drawing.Size(620, 70);
            this.panelEstadoSinInfoCabeceraInicio.TabIndex = 0;
            // 
            // lblEstadoSinInfoInicio
            // 
            this.lblEstadoSinInfoInicio.BackColor = System.Drawing.Color.Transparent;
            this.lblEstadoSinInfoInicio.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblEstadoSinInfoInicio.Location = new System.Drawing.Point(60, 0);
            this.lblEstadoSinInfoInicio.Margin = new System.Windows.Forms.Padding(0);
            this.lblEstadoSinInfoInicio.Name = "lblEstadoSinInfoInicio";
            this.lblEstadoSinInfoInicio.Size = new System.Drawing.Size(560, 70);
            this.lblEstadoSinInfoInicio.TabIndex = 1;
            this.lblEstadoSinInfoInicio.Text = "No hay información sobre ningún chequeo reciente. Por favor, espera a que se reali" +
                "ce un nuevo chequeo.";
            // 
            // pbEstadoSinInfoInicio
            // 
            this.pbEstadoSinInfoInicio.BackColor = System.Drawing.Color.Transparent;
            this.pbEstadoSinInfoInicio.Image = global::AntiBotnetAddonIE.Resources.Icons.image007;
            this.pbEstadoSinInfoInicio.Location = new System.Drawing.Point(0, 0);
            this.pbEstadoSinInfoInicio.Margin = new System.Windows.Forms.Padding(0);
            this.pbEstadoSinInfoInicio.Name = "pbEstadoSinInfoInicio";
            this.pbEstadoSinInfoInicio.Size = new System.Drawing.Size(60, 70);
            this.pbEstadoSinInfoInicio.TabIndex = 0;
            this.pbEstadoSinInfoInicio.TabStop = false;
            // 
            // panelEstadoErrorConexionInicio
            // 
            this.panelEstadoErrorConexionInicio.AutoSize = true;
            this.panelEstadoErrorConexionInicio.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.panelEstadoErrorConexionInicio.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelEstadoErrorConexionInicio.Controls.Add(this.panelCabeceraEstadoErrorConInicio);
            this.panelEstadoErrorConexionInicio.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.panelEstadoErrorConexionInicio.Location = new System.Drawing.Point(10, 10);
            this.panelEstadoErrorConexionInicio.Margin = new System.Windows.Forms.Padding(10);
            this.panelEstadoErrorConexionInicio.MaximumSize = new System.Drawing.Size(642, 102);
            this.panelEstadoErrorConexionInicio.MinimumSize = new System.Drawing.Size(642, 102);
            this.panelEstadoErrorConexionInicio.Name = "panelEstadoErrorConexionInicio";
            this.panelEstadoErrorConexionInicio.Size = new System.Drawing.Size(642, 102);
            this.panelEstadoErrorConexionInicio.TabIndex = 4;
            // 
            // panelCabeceraEstadoErrorConInicio
            // 
            this.panelCabeceraEstadoErrorConInicio.BackColor = System.Drawing.Color.Transparent;
            this.panelCabeceraEstadoErrorConInicio.Controls.Add(this.lblCabeceraEstadoErrorConInicio);
            this.panelCabeceraEstadoErrorConInicio.Controls.Add(this.pbEstadoErrorConInicio);
            this.panelCabeceraEstadoErrorConInicio.Location = new System.Drawing.Point(10, 10);
            this.panelCabeceraEstadoErrorConInicio.Margin = new System.Windows.Forms.Padding(10);
            this.panelCabeceraEstadoErrorConInicio.Name = "panelCabeceraEstadoErrorConInicio";
            this.panelCabeceraEstadoErrorConInicio.Size = new System.Drawing.Size(620, 70);
            this.panelCabeceraEstadoErrorConInicio.TabIndex = 0;
            // 
            // lblCabeceraEstadoErrorConInicio
            // 
            this.lblCabeceraEstadoErrorConInicio.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblCabeceraEstadoErrorConInicio.Location = new System.Drawing.Point(60, 0);
            this.lblCabeceraEstadoErrorConInicio.Margin = new System.Windows.Forms.Padding(0);
            this.lblCabeceraEstadoErrorConInicio.Name = "lblCabeceraEstadoErrorConInicio";
            this.lblCabeceraEstadoErrorConInicio.Size = new System.Drawing.Size(560, 80);
            this.lblCabeceraEstadoErrorConInicio.TabIndex = 1;
            this.lblCabeceraEstadoErrorConInicio.Text = "Error de conexión al servicio. En estos momentos no se ha podido establecer conta" +
                "cto con el servicio. Asegúrate de tener conexión a internet.";
            // 
            // pbEstadoErrorConInicio
            // 
            this.pbEstadoErrorConInicio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbEstadoErrorConInicio.Image = global::AntiBotnetAddonIE.Resources.Icons.connectionError_check;
            this.pbEstadoErrorConInicio.Location = new System.Drawing.Point(5, 5);
            this.pbEstadoErrorConInicio.Margin = new System.Windows.Forms.Padding(0);
            this.pbEstadoErrorConInicio.Name = "pbEstadoErrorConInicio";
            this.pbEstadoErrorConInicio.Size = new System.Drawing.Size(50, 50);
            this.pbEstadoErrorConInicio.TabIndex = 0;
            this.pbEstadoErrorConInicio.TabStop = false;
            // 
            // panelEstadoAmenInicio
            // 
            this.panelEstadoAmenInicio.AutoSize = true;
            this.panelEstadoAmenInicio.BackColor = System.Drawing.Color.FromArgb(255, 224, 192);
            this.panelEstadoAmenInicio.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelEstadoAmenInicio.Controls.Add(this.panelEstadoAmenInfoAmpliadaInicio);
            this.panelEstadoAmenInicio.Controls.Add(this.lblAmpliaInfoEstadoAmenInicio);
            this.panelEstadoAmenInicio.Controls.Add(this.panelCabeceraEstadoAmenInicio);
            this.panelEstadoAmenInicio.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.panelEstadoAmenInicio.Location = new System.Drawing.Point(10, 10);
            this.panelEstadoAmenInicio.Margin = new System.Windows.Forms.Padding(10);
            this.panelEstadoAmenInicio.MaximumSize = new System.Drawing.Size(642, 202);
            this.panelEstadoAmenInicio.MinimumSize = new System.Drawing.Size(642, 102);
            this.panelEstadoAmenInicio.Name = "panelEstadoAmenInicio";
            this.panelEstadoAmenInicio.Size = new System.Drawing.Size(642, 102);
            this.panelEstadoAmenInicio.TabIndex = 5;
            // 
            // panelEstadoAmenInfoAmpliadaInicio
            // 
            this.panelEstadoAmenInfoAmpliadaInicio.BackColor = System.Drawing.Color.Transparent;
            this.panelEstadoAmenInfoAmpliadaInicio.Controls.Add(this.lbl2EstadoAmenInfoAmpliadaInicio);
            this.panelEstadoAmenInfoAmpliadaInicio.Controls.Add(this.lbl1EstadoAmenInfoAmpliadaInicio);
            this.panelEstadoAmenInfoAmpliadaInicio.Location = new System.Drawing.Point(10, 90);
            this.panelEstadoAmenInfoAmpliadaInicio.Margin = new System.Windows.Forms.Padding(10);
            this.panelEstadoAmenInfoAmpliadaInicio.Name = "panelEstadoAmenInfoAmpliadaInicio";
            this.panelEstadoAmenInfoAmpliadaInicio.Size = new System.Drawing.Size(620, 0);
            this.panelEstadoAmenInfoAmpliadaInicio.TabIndex = 2;
            this.panelEstadoAmenInfoAmpliadaInicio.Visible = false;
            // 
            // lbl2EstadoAmenInfoAmpliadaInicio
            // 
            this.lbl2EstadoAmenInfoAmpliadaInicio.LinkArea = new System.Windows.Forms.LinkArea(162, 8);
            this.lbl2EstadoAmenInfoAmpliadaInicio.Location = new System.Drawing.Point(0, 50);
            this.lbl2EstadoAmenInfoAmpliadaInicio.Margin = new System.Windows.Forms.Padding(0);
            this.lbl2EstadoAmenInfoAmpliadaInicio.Name = "lbl2EstadoAmenInfoAmpliadaInicio";
            this.lbl2EstadoAmenInfoAmpliadaInicio.Size = new System.Drawing.Size(620, 50);
            this.lbl2EstadoAmenInfoAmpliadaInicio.TabIndex = 2;
            this.lbl2EstadoAmenInfoAmpliadaInicio.TabStop = true;
            this.lbl2EstadoAmenInfoAmpliadaInicio.Text = resources.GetString("lbl2EstadoAmenInfoAmpliadaInicio.Text");
            this.lbl2EstadoAmenInfoAmpliadaInicio.UseCompatibleTextRendering = true;
            this.lbl2EstadoAmenInfoAmpliadaInicio.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Lbl2EstadoAmenInfoAmpliadaInicioLinkClicked);
            // 
            // lbl1EstadoAmenInfoAmpliadaInicio
            // 
            this.lbl1EstadoAmenInfoAmpliadaInicio.LinkArea = new System.Windows.Forms.LinkArea(205, 27);
            this.lbl1EstadoAmenInfoAmpliadaInicio.Location = new System.Drawing.Point(0, 0);
            this.lbl1EstadoAmenInfoAmpliadaInicio.Margin = new System.Windows.Forms.Padding(0);
            this.lbl1EstadoAmenInfoAmpliadaInicio.Name = "lbl1EstadoAmenInfoAmpliadaInicio";
            this.lbl1EstadoAmenInfoAmpliadaInicio.Size = new System.Drawing.Size(620, 50);
            this.lbl1EstadoAmenInfoAmpliadaInicio.TabIndex = 1;
            this.lbl1EstadoAmenInfoAmpliadaInicio.TabStop = true;
            this.lbl1EstadoAmenInfoAmpliadaInicio.Text = resources.GetString("lbl1EstadoAmenInfoAmpliadaInicio.Text");
            this.lbl1EstadoAmenInfoAmpliadaInicio.UseCompatibleTextRendering = true;
            this.lbl1EstadoAmenInfoAmpliadaInicio.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Lbl1EstadoAmenInfoAmpliadaInicioLinkClicked);
            // 
            // lblAmpliaInfoEstadoAmenInicio
            // 
            this.lblAmpliaInfoEstadoAmenInicio.AutoSize = true;
            this.lblAmpliaInfoEstadoAmenInicio.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblAmpliaInfoEstadoAmenInicio.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAmpliaInfoEstadoAmenInicio.Location = new System.Drawing.Point(10, 70);
            this.lblAmpliaInfoEstadoAmenInicio.Margin = new System.Windows.Forms.Padding(0);
            this.lblAmpliaInfoEstadoAmenInicio.Name = "lblAmpliaInfoEstadoAmenInicio";
            this.lblAmpliaInfoEstadoAmenInicio.Size = new System.Drawing.Size(133, 16);
            this.lblAmpliaInfoEstadoAmenInicio.TabIndex = 1;
            this.lblAmpliaInfoEstadoAmenInicio.Text = "+ Ampliar información";
            this.lblAmpliaInfoEstadoAmenInicio.Click += new System.EventHandler(this.LblAmpliaInfoEstadoAmenInicioClick);
            // 
            // panelCabeceraEstadoAmenInicio
            // 
            this.panelCabeceraEstadoAmenInicio.BackColor = System.Drawing.Color.Transparent;
            this.panelCabeceraEstadoAmenInicio.Controls.Add(this.lblCabeceraEstadoAmenInicio);
            this.panelCabeceraEstadoAmenInicio.Controls.Add(this.pbEstadoAmenInicio);
            this.panelCabeceraEstadoAmenInicio.Location = new System.Drawing.Point(10, 10);
            this.panelCabeceraEstadoAmenInicio.Margin = new System.Windows.Forms.Padding(10);
            this.panelCabeceraEstadoAmenInicio.Name = "panelCabeceraEstadoAmenInicio";
            this.panelCabeceraEstadoAmenInicio.Size = new System.Drawing.Size(620, 70);
            this.panelCabeceraEstadoAmenInicio.TabIndex = 0;
            // 
            // lblCabeceraEstadoAmenInicio
            // 
            this.lblCabeceraEstadoAmenInicio.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblCabeceraEstadoAmenInicio.Location = new System.Drawing.Point(60, 0);
            this.lblCabeceraEstadoAmenInicio.Margin = new System.Windows.Forms.Padding(0);
            this.lblCabeceraEstadoAmenInicio.Name = "lblCabeceraEstadoAmenInicio";
            this.lblCabeceraEstadoAmenInicio.Size = new System.Drawing.Size(560, 70);
            this.lblCabeceraEstadoAmenInicio.TabIndex = 1;
            this.lblCabeceraEstadoAmenInicio.Text = resources.GetString("lblCabeceraEstadoAmenInicio.Text");
            // 
            // pbEstadoAmenInicio
            // 
            this.pbEstadoAmenInicio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbEstadoAmenInicio.Image = global::AntiBotnetAddonIE.Resources.Icons.negative_check2;
            this.pbEstadoAmenInicio.Location = new System.Drawing.Point(5, 5);
            this.pbEstadoAmenInicio.Margin = new System.Windows.Forms.Padding(0);
            this.pbEstadoAmenInicio.Name = "pbEstadoAmenInicio";
            this.pbEstadoAmenInicio.Size = new System.Drawing.Size(50, 50);
            this.pbEstadoAmenInicio.TabIndex = 0;
            this.pbEstadoAmenInicio.TabStop = false;
            // 
            // panelEstadoPluginDesInicio
            // 
            this.panelEstadoPluginDesInicio.AutoSize = true;
            this.panelEstadoPluginDesInicio.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.panelEstadoPluginDesInicio.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelEstadoPluginDesInicio.Controls.Add(this.panelCabeceraEstadoPluginDesInicio);
            this.panelEstadoPluginDesInicio.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.panelEstadoPluginDesInicio.Location = new System.Drawing.Point(10, 10);
            this.panelEstadoPluginDesInicio.Margin = new System.Windows.Forms.Padding(10);
            this.panelEstadoPluginDesInicio.MaximumSize = new System.Drawing.Size(642, 102);
            this.panelEstadoPluginDesInicio.MinimumSize = new System.Drawing.Size(642, 102);
            this.panelEstadoPluginDesInicio.Name = "panelEstadoPluginDesInicio";
            this.panelEstadoPluginDesInicio.Size = new System.Drawing.Size(642, 102);
            this.panelEstadoPluginDesInicio.TabIndex = 3;
            // 
            // panelCabeceraEstadoPluginDesInicio
            // 
            this.panelCabeceraEstadoPluginDesInicio.BackColor = System.Drawing.Color.Transparent;
            this.panelCabeceraEstadoPluginDesInicio.Controls.Add(this.lblPluginDescInicio);
            this.panelCabeceraEstadoPluginDesInicio.Controls.Add(this.pbEstadoPluginDesInicio);
            this.panelCabeceraEstadoPluginDesInicio.Location = new System.Drawing.Point(10, 10);
            this.panelCabeceraEstadoPluginDesInicio.Margin = new System.Windows.Forms.Padding(10);
            this.panelCabeceraEstadoPluginDesInicio.Name = "panelCabeceraEstadoPluginDesInicio";
            this.panelCabeceraEstadoPluginDesInicio.Size = new System.Drawing.Size(620, 70);
            this.panelCabeceraEstadoPluginDesInicio.TabIndex = 0;
            // 
            // lblPluginDescInicio
            // 
            this.lblPluginDescInicio.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblPluginDescInicio.LinkArea = new System.Windows.Forms.LinkArea(82, 23);
            this.lblPluginDescInicio.Location = new System.Drawing.Point(60, 0);
            this.lblPluginDescInicio.Name = "lblPluginDescInicio";
            this.lblPluginDescInicio.Size = new System.Drawing.Size(560, 70);
            this.lblPluginDescInicio.TabIndex = 1;
            this.lblPluginDescInicio.TabStop = true;
            this.lblPluginDescInicio.Text = "Actualmente tienes el servicio de chequeo desactivado, actívalo de nuevo desde la" +
                " página de configuración para conocer el estado de tu conexión.";
            this.lblPluginDescInicio.UseCompatibleTextRendering = true;
            this.lblPluginDescInicio.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblPluginDescInicioLinkClicked);
            // 
            // pbEstadoPluginDesInicio
            // 
            this.pbEstadoPluginDesInicio.Image = global::AntiBotnetAddonIE.Resources.Icons.disabled_service;
            this.pbEstadoPluginDesInicio.Location = new System.Drawing.Point(5, 5);
            this.pbEstadoPluginDesInicio.Margin = new System.Windows.Forms.Padding(0);
            this.pbEstadoPluginDesInicio.Name = "pbEstadoPluginDesInicio";
            this.pbEstadoPluginDesInicio.Size = new System.Drawing.Size(50, 50);
            this.pbEstadoPluginDesInicio.TabIndex = 0;
            this.pbEstadoPluginDesInicio.TabStop = false;
            // 
            // panelEstadoPositivoInicio
            // 
            this.panelEstadoPositivoInicio.AutoSize = true;
            this.panelEstadoPositivoInicio.BackColor = System.Drawing.Color.FromArgb(224, 255, 224);
            this.panelEstadoPositivoInicio.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelEstadoPositivoInicio.Controls.Add(this.panelEstadoPositivoInfoAmpliadaInicio);
            this.panelEstadoPositivoInicio.Controls.Add(this.lblAmpliaInfoEstadoPositivoInicio);
            this.panelEstadoPositivoInicio.Controls.Add(this.panelEstadoPositivoCabeceraInicio);
            this.panelEstadoPositivoInicio.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.panelEstadoPositivoInicio.Location = new System.Drawing.Point(10, 10);
            this.panelEstadoPositivoInicio.Margin = new System.Windows.Forms.Padding(10);
            this.panelEstadoPositivoInicio.MaximumSize = new System.Drawing.Size(642, 152);
            this.panelEstadoPositivoInicio.MinimumSize = new System.Drawing.Size(642, 102);
            this.panelEstadoPositivoInicio.Name = "panelEstadoPositivoInicio";
            this.panelEstadoPositivoInicio.Size = new System.Drawing.Size(642, 102);
            this.panelEstadoPositivoInicio.TabIndex = 0;
            // 
            // panelEstadoPositivoInfoAmpliadaInicio
            // 
            this.panelEstadoPositivoInfoAmpliadaInicio.BackColor = System.Drawing.Color.Transparent;
            this.panelEstadoPositivoInfoAmpliadaInicio.Controls.Add(this.lblEstadoPositivoInfoAmpliadaInicio);
            this.panelEstadoPositivoInfoAmpliadaInicio.Location = new System.Drawing.Point(10, 90);
            this.panelEstadoPositivoInfoAmpliadaInicio.Margin = new System.Windows.Forms.Padding(0);
            this.panelEstadoPositivoInfoAmpliadaInicio.Name = "panelEstadoPositivoInfoAmpliadaInicio";
            this.panelEstadoPositivoInfoAmpliadaInicio.Size = new System.Drawing.Size(620, 0);
            this.panelEstadoPositivoInfoAmpliadaInicio.TabIndex = 2;
            this.panelEstadoPositivoInfoAmpliadaInicio.Visible = false;
            // 
            // lblEstadoPositivoInfoAmpliadaInicio
            // 
            this.lblEstadoPositivoInfoAmpliadaInicio.LinkArea = new System.Windows.Forms.LinkArea(162, 8);
            this.lblEstadoPositivoInfoAmpliadaInicio.Location = new System.Drawing.Point(0, 0);
            this.lblEstadoPositivoInfoAmpliadaInicio.Margin = new System.Windows.Forms.Padding(0);
            this.lblEstadoPositivoInfoAmpliadaInicio.Name = "lblEstadoPositivoInfoAmpliadaInicio";
            this.lblEstadoPositivoInfoAmpliadaInicio.Size = new System.Drawing.Size(620, 50);
            this.lblEstadoPositivoInfoAmpliadaInicio.TabIndex = 2;
            this.lblEstadoPositivoInfoAmpliadaInicio.TabStop = true;
            this.lblEstadoPositivoInfoAmpliadaInicio.Text = resources.GetString("lblEstadoPositivoInfoAmpliadaInicio.Text");
            this.lblEstadoPositivoInfoAmpliadaInicio.UseCompatibleTextRendering = true;
            this.lblEstadoPositivoInfoAmpliadaInicio.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblEstadoPositivoInfoAmpliadaInicioLinkClicked);
            // 
            // lblAmpliaInfoEstadoPositivoInicio
            // 
            this.lblAmpliaInfoEstadoPositivoInicio.AutoSize = true;
            this.lblAmpliaInfoEstadoPositivoInicio.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblAmpliaInfoEstadoPositivoInicio.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAmpliaInfoEstadoPositivoInicio.Location = new System.Drawing.Point(10, 70);
            this.lblAmpliaInfoEstadoPositivoInicio.Name = "lblAmpliaInfoEstadoPositivoInicio";
            this.lblAmpliaInfoEstadoPositivoInicio.Size = new System.Drawing.Size(133, 16);
            this.lblAmpliaInfoEstadoPositivoInicio.TabIndex = 1;
            this.lblAmpliaInfoEstadoPositivoInicio.Text = "+ Ampliar información";
            this.lblAmpliaInfoEstadoPositivoInicio.Click += new System.EventHandler(this.LblAmpliaInfoEstadoPositivoInicioClick);
            // 
            // panelEstadoPositivoCabeceraInicio
            // 
            this.panelEstadoPositivoCabeceraInicio.BackColor = System.Drawing.Color.Transparent;
            this.panelEstadoPositivoCabeceraInicio.Controls.Add(this.lblEstadoPositivoCabeceraInicio);
            this.panelEstadoPositivoCabeceraInicio.Controls.Add(this.pbEstadoPositivoInicio);
            this.panelEstadoPositivoCabeceraInicio.Location = new System.Drawing.Point(10, 10);
            this.panelEstadoPositivoCabeceraInicio.Margin = new System.Windows.Forms.Padding(10);
            this.panelEstadoPositivoCabeceraInicio.Name = "panelEstadoPositivoCabeceraInicio";
            this.panelEstadoPositivoCabeceraInicio.Size = new System.Drawing.Size(620, 70);
            this.panelEstadoPositivoCabeceraInicio.TabIndex = 0;
            // 
            // lblEstadoPositivoCabeceraInicio
            // 
            this.lblEstadoPositivoCabeceraInicio.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblEstadoPositivoCabeceraInicio.Location = new System.Drawing.Point(60, 0);
            this.lblEstadoPositivoCabeceraInicio.Margin = new System.Windows.Forms.Padding(0);
            this.lblEstadoPositivoCabeceraInicio.Name = "lblEstadoPositivoCabeceraInicio";
            this.lblEstadoPositivoCabeceraInicio.Size = new System.Drawing.Size(560, 70);
            this.lblEstadoPositivoCabeceraInicio.TabIndex = 1;
            this.lblEstadoPositivoCabeceraInicio.Text = "En estos momentos tu conexión a Internet actual, dirección IP [{0}], no está relac" +
                "ionada con incidentes de botnets en nuestra base de datos.";
            // 
            // pbEstadoPositivoInicio
            // 
            this.pbEstadoPositivoInicio.Image = global::AntiBotnetAddonIE.Resources.Icons.image007;
            this.pbEstadoPositivoInicio.Location = new System.Drawing.Point(0, 0);
            this.pbEstadoPositivoInicio.Margin = new System.Windows.Forms.Padding(0);
            this.pbEstadoPositivoInicio.Name = "pbEstadoPositivoInicio";
            this.pbEstadoPositivoInicio.Size = new System.Drawing.Size(60, 70);
            this.pbEstadoPositivoInicio.TabIndex = 0;
            this.pbEstadoPositivoInicio.TabStop = false;
            // 
            // panelEstadoNegativoInicio
            // 
            this.panelEstadoNegativoInicio.AutoSize = true;
            this.panelEstadoNegativoInicio.BackColor = System.Drawing.Color.FromArgb(255, 210, 210);
            this.panelEstadoNegativoInicio.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelEstadoNegativoInicio.Controls.Add(this.panelEstadoNegativoInfoAmpliadaInicio);
            this.panelEstadoNegativoInicio.Controls.Add(this.lblAmpliaInfoEstadoNegativoInicio);
            this.panelEstadoNegativoInicio.Controls.Add(this.panelEstadoNegativoCabeceraInicio);
            this.panelEstadoNegativoInicio.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.panelEstadoNegativoInicio.Location = new System.Drawing.Point(10, 10);
            this.panelEstadoNegativoInicio.Margin = new System.Windows.Forms.Padding(10);
            this.panelEstadoNegativoInicio.MaximumSize = new System.Drawing.Size(642, 202);
            this.panelEstadoNegativoInicio.MinimumSize = new System.Drawing.Size(642, 102);
            this.panelEstadoNegativoInicio.Name = "panelEstadoNegativoInicio";
            this.panelEstadoNegativoInicio.Size = new System.Drawing.Size(642, 102);
            this.panelEstadoNegativoInicio.TabIndex = 1;
            // 
            // panelEstadoNegativoInfoAmpliadaInicio
            // 
            this.panelEstadoNegativoInfoAmpliadaInicio.BackColor = System.Drawing.Color.Transparent;
            this.panelEstadoNegativoInfoAmpliadaInicio.Controls.Add(this.lbl2EstadoNegativoInfoAmpliadaInicio);
            this.panelEstadoNegativoInfoAmpliadaInicio.Controls.Add(this.lbl1EstadoNegativoInfoAmpliadaInicio);
            this.panelEstadoNegativoInfoAmpliadaInicio.Location = new System.Drawing.Point(10, 90);
            this.panelEstadoNegativoInfoAmpliadaInicio.Margin = new System.Windows.Forms.Padding(10);
            this.panelEstadoNegativoInfoAmpliadaInicio.Name = "panelEstadoNegativoInfoAmpliadaInicio";
            this.panelEstadoNegativoInfoAmpliadaInicio.Size = new System.Drawing.Size(620, 0);
            this.panelEstadoNegativoInfoAmpliadaInicio.TabIndex = 3;
            this.panelEstadoNegativoInfoAmpliadaInicio.Visible = false;
            // 
            // lbl2EstadoNegativoInfoAmpliadaInicio
            // 
            this.lbl2EstadoNegativoInfoAmpliadaInicio.LinkArea = new System.Windows.Forms.LinkArea(162, 8);
            this.lbl2EstadoNegativoInfoAmpliadaInicio.Location = new System.Drawing.Point(0, 50);
            this.lbl2EstadoNegativoInfoAmpliadaInicio.Margin = new System.Windows.Forms.Padding(0);
            this.lbl2EstadoNegativoInfoAmpliadaInicio.Name = "lbl2EstadoNegativoInfoAmpliadaInicio";
            this.lbl2EstadoNegativoInfoAmpliadaInicio.Size = new System.Drawing.Size(620, 50);
            this.lbl2EstadoNegativoInfoAmpliadaInicio.TabIndex = 2;
            this.lbl2EstadoNegativoInfoAmpliadaInicio.TabStop = true;
            this.lbl2EstadoNegativoInfoAmpliadaInicio.Text = resources.GetString("lbl2EstadoNegativoInfoAmpliadaInicio.Text");
            this.lbl2EstadoNegativoInfoAmpliadaInicio.UseCompatibleTextRendering = true;
            this.lbl2EstadoNegativoInfoAmpliadaInicio.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Lbl2EstadoNegativoInfoAmpliadaInicioLinkClicked);
            // 
            // lbl1EstadoNegativoInfoAmpliadaInicio
            // 
            this.lbl1EstadoNegativoInfoAmpliadaInicio.LinkArea = new System.Windows.Forms.LinkArea(205, 27);
            this.lbl1EstadoNegativoInfoAmpliadaInicio.Location = new System.Drawing.Point(0, 0);
            this.lbl1EstadoNegativoInfoAmpliadaInicio.Margin = new System.Windows.Forms.Padding(0);
            this.lbl1EstadoNegativoInfoAmpliadaInicio.Name = "lbl1EstadoNegativoInfoAmpliadaInicio";
            this.lbl1EstadoNegativoInfoAmpliadaInicio.Size = new System.Drawing.Size(620, 50);
            this.lbl1EstadoNegativoInfoAmpliadaInicio.TabIndex = 1;
            this.lbl1EstadoNegativoInfoAmpliadaInicio.TabStop = true;
            this.lbl1EstadoNegativoInfoAmpliadaInicio.Text = resources.GetString("lbl1EstadoNegativoInfoAmpliadaInicio.Text");
            this.lbl1EstadoNegativoInfoAmpliadaInicio.UseCompatibleTextRendering = true;
            this.lbl1EstadoNegativoInfoAmpliadaInicio.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Lbl1EstadoNegativoInfoAmpliadaInicioLinkClicked);
            // 
            // lblAmpliaInfoEstadoNegativoInicio
            // 
            this.lblAmpliaInfoEstadoNegativoInicio.AutoSize = true;
            this.lblAmpliaInfoEstadoNegativoInicio.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblAmpliaInfoEstadoNegativoInicio.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAmpliaInfoEstadoNegativoInicio.Location = new System.Drawing.Point(10, 70);
            this.lblAmpliaInfoEstadoNegativoInicio.Margin = new System.Windows.Forms.Padding(0);
            this.lblAmpliaInfoEstadoNegativoInicio.Name = "lblAmpliaInfoEstadoNegativoInicio";
            this.lblAmpliaInfoEstadoNegativoInicio.Size = new System.Drawing.Size(133, 16);
            this.lblAmpliaInfoEstadoNegativoInicio.TabIndex = 2;
            this.lblAmpliaInfoEstadoNegativoInicio.Text = "+ Ampliar información";
            this.lblAmpliaInfoEstadoNegativoInicio.Click += new System.EventHandler(this.LblAmpliaInfoEstadoNegativoInicioClick);
            // 
            // panelEstadoNegativoCabeceraInicio
            // 
            this.panelEstadoNegativoCabeceraInicio.BackColor = System.Drawing.Color.Transparent;
            this.panelEstadoNegativoCabeceraInicio.Controls.Add(this.lblEstadoNegativoCabeceraInicio);
            this.panelEstadoNegativoCabeceraInicio.Controls.Add(this.pbEstadoNegativoInicio);
            this.panelEstadoNegativoCabeceraInicio.Location = new System.Drawing.Point(10, 10);
            this.panelEstadoNegativoCabeceraInicio.Margin = new System.Windows.Forms.Padding(10);
            this.panelEstadoNegativoCabeceraInicio.Name = "panelEstadoNegativoCabeceraInicio";
            this.panelEstadoNegativoCabeceraInicio.Size = new System.Drawing.Size(620, 70);
            this.panelEstadoNegativoCabeceraInicio.TabIndex = 0;
            // 
            // lblEstadoNegativoCabeceraInicio
            // 
            this.lblEstadoNegativoCabeceraInicio.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblEstadoNegativoCabeceraInicio.Location = new System.Drawing.Point(60, 0);
            this.lblEstadoNegativoCabeceraInicio.Margin = new System.Windows.Forms.Padding(0);
            this.lblEstadoNegativoCabeceraInicio.Name = "lblEstadoNegativoCabeceraInicio";
            this.lblEstadoNegativoCabeceraInicio.Size = new System.Drawing.Size(560, 70);
            this.lblEstadoNegativoCabeceraInicio.TabIndex = 1;
            this.lblEstadoNegativoCabeceraInicio.Text = resources.GetString("lblEstadoNegativoCabeceraInicio.Text");
            // 
            // pbEstadoNegativoInicio
            // 
            this.pbEstadoNegativoInicio.Image = global::AntiBotnetAddonIE.Resources.Icons.image006;
            this.pbEstadoNegativoInicio.Location = new System.Drawing.Point(0, 0);
            this.pbEstadoNegativoInicio.Margin = new System.Windows.Forms.Padding(0);
            this.pbEstadoNegativoInicio.Name = "pbEstadoNegativoInicio";
            this.pbEstadoNegativoInicio.Size = new System.Drawing.Size(60, 60);
            this.pbEstadoNegativoInicio.TabIndex = 0;
            this.pbEstadoNegativoInicio.TabStop = false;
            // 
            // panelTablaIncidentesInicio
            // 
            this.panelTablaIncidentesInicio.AutoSize = true;
            this.panelTablaIncidentesInicio.Controls.Add(this.dgvIncidentes);
            this.panelTablaIncidentesInicio.Controls.Add(this.lblRegistroIncidentesInicio);
            this.panelTablaIncidentesInicio.Font = new System.Drawing.Font("Arial", 9.75F);
            this.panelTablaIncidentesInicio.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.panelTablaIncidentesInicio.Location = new System.Drawing.Point(0, 298);
            this.panelTablaIncidentesInicio.Margin = new System.Windows.Forms.Padding(0);
            this.panelTablaIncidentesInicio.Name = "panelTablaIncidentesInicio";
            this.panelTablaIncidentesInicio.Size = new System.Drawing.Size(650, 140);
            this.panelTablaIncidentesInicio.TabIndex = 3;
            // 
            // dgvIncidentes
            // 
            this.dgvIncidentes.AllowUserToAddRows = false;
            this.dgvIncidentes.AllowUserToDeleteRows = false;
            this.dgvIncidentes.AllowUserToResizeColumns = false;
            this.dgvIncidentes.AllowUserToResizeRows = false;
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle12.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle12.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.dgvIncidentes.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle12;
            this.dgvIncidentes.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dgvIncidentes.BackgroundColor = System.Drawing.Color.White;
            this.dgvIncidentes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvIncidentes.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle13.BackColor = System.Drawing.Color.FromArgb(245, 126, 46);
            dataGridViewCellStyle13.Font = new System.Drawing.Font("Arial", 9.75F);
            dataGridViewCellStyle13.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.Color.FromArgb(245, 126, 46);
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvIncidentes.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle13;
            this.dgvIncidentes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvIncidentes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.fechaIncidentesClmInicio,
            this.ipIncidentesClmInicio,
            this.amenazaIncidentesClmInicio,
            this.ssooIncidentesClmInicio,
            this.enlacesClmIncidentesInicio,
            this.Información});
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle14.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle14.Font = new System.Drawing.Font("Arial", 9.75F);
            dataGridViewCellStyle14.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle14.SelectionForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            dataGridViewCellStyle14.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvIncidentes.DefaultCellStyle = dataGridViewCellStyle14;
            this.dgvIncidentes.EnableHeadersVisualStyles = false;
            this.dgvIncidentes.GridColor = System.Drawing.Color.FromArgb(245, 126, 46);
            this.dgvIncidentes.Location = new System.Drawing.Point(10, 20);
            this.dgvIncidentes.Margin = new System.Windows.Forms.Padding(0);
            this.dgvIncidentes.MaximumSize = new System.Drawing.Size(640, 120);
            this.dgvIncidentes.MinimumSize = new System.Drawing.Size(640, 120);
            this.dgvIncidentes.MultiSelect = false;
            this.dgvIncidentes.Name = "dgvIncidentes";
            this.dgvIncidentes.ReadOnly = true;
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle15.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle15.Font = new System.Drawing.Font("Arial", 9.75F);
            dataGridViewCellStyle15.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            dataGridViewCellStyle15.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle15.SelectionForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            dataGridViewCellStyle15.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvIncidentes.RowHeadersDefaultCellStyle = dataGridViewCellStyle15;
            this.dgvIncidentes.RowHeadersVisible = false;
            this.dgvIncidentes.RowHeadersWidth = 110;
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle16.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle16.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            dataGridViewCellStyle16.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle16.SelectionForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.dgvIncidentes.RowsDefaultCellStyle = dataGridViewCellStyle16;
            this.dgvIncidentes.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.Color.White;
            this.dgvIncidentes.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.dgvIncidentes.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.White;
            this.dgvIncidentes.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.dgvIncidentes.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dgvIncidentes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvIncidentes.Size = new System.Drawing.Size(640, 120);
            this.dgvIncidentes.TabIndex = 1;
            this.dgvIncidentes.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ContenidoDataGridViewClick);
            // 
            // fechaIncidentesClmInicio
            // 
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.fechaIncidentesClmInicio.DefaultCellStyle = dataGridViewCellStyle17;
            this.fechaIncidentesClmInicio.FillWeight = 78F;
            this.fechaIncidentesClmInicio.HeaderText = "Fecha";
            this.fechaIncidentesClmInicio.Name = "fechaIncidentesClmInicio";
            this.fechaIncidentesClmInicio.ReadOnly = true;
            this.fechaIncidentesClmInicio.Width = 78;
            // 
            // ipIncidentesClmInicio
            // 
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ipIncidentesClmInicio.DefaultCellStyle = dataGridViewCellStyle18;
            this.ipIncidentesClmInicio.FillWeight = 118F;
            this.ipIncidentesClmInicio.HeaderText = "IP";
            this.ipIncidentesClmInicio.Name = "ipIncidentesClmInicio";
            this.ipIncidentesClmInicio.ReadOnly = true;
            this.ipIncidentesClmInicio.Width = 118;
            // 
            // amenazaIncidentesClmInicio
            // 
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.amenazaIncidentesClmInicio.DefaultCellStyle = dataGridViewCellStyle19;
            this.amenazaIncidentesClmInicio.FillWeight = 155F;
            this.amenazaIncidentesClmInicio.HeaderText = "Amenaza";
            this.amenazaIncidentesClmInicio.Name = "amenazaIncidentesClmInicio";
            this.amenazaIncidentesClmInicio.ReadOnly = true;
            this.amenazaIncidentesClmInicio.Width = 155;
            // 
            // ssooIncidentesClmInicio
            // 
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ssooIncidentesClmInicio.DefaultCellStyle = dataGridViewCellStyle20;
            this.ssooIncidentesClmInicio.FillWeight = 110F;
            this.ssooIncidentesClmInicio.HeaderText = "SSOO";
            this.ssooIncidentesClmInicio.Name = "ssooIncidentesClmInicio";
            this.ssooIncidentesClmInicio.ReadOnly = true;
            this.ssooIncidentesClmInicio.Width = 110;
            // 
            // enlacesClmIncidentesInicio
            // 
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.enlacesClmIncidentesInicio.DefaultCellStyle = dataGridViewCellStyle21;
            this.enlacesClmIncidentesInicio.FillWeight = 90F;
            this.enlacesClmIncidentesInicio.HeaderText = "Desinfeccción";
            this.enlacesClmIncidentesInicio.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.enlacesClmIncidentesInicio.Name = "enlacesClmIncidentesInicio";
            this.enlacesClmIncidentesInicio.ReadOnly = true;
            this.enlacesClmIncidentesInicio.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.enlacesClmIncidentesInicio.Text = "Desinfección";
            this.enlacesClmIncidentesInicio.Width = 90;
            // 
            // Información
            // 
            dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Información.DefaultCellStyle = dataGridViewCellStyle22;
            this.Información.FillWeight = 85F;
            this.Información.HeaderText = "Información";
            this.Información.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.Información.Name = "Información";
            this.Información.ReadOnly = true;
            this.Información.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Información.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Información.Text = "Información";
            this.Información.Width = 85;
            // 
            // lblRegistroIncidentesInicio
            // 
            this.lblRegistroIncidentesInicio.BackColor = System.Drawing.Color.White;
            this.lblRegistroIncidentesInicio.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblRegistroIncidentesInicio.ForeColor = System.Drawing.Color.FromArgb(245, 126, 46);
            this.lblRegistroIncidentesInicio.Location = new System.Drawing.Point(10, 0);
            this.lblRegistroIncidentesInicio.Margin = new System.Windows.Forms.Padding(0);
            this.lblRegistroIncidentesInicio.Name = "lblRegistroIncidentesInicio";
            this.lblRegistroIncidentesInicio.Size = new System.Drawing.Size(389, 15);
            this.lblRegistroIncidentesInicio.TabIndex = 0;
            this.lblRegistroIncidentesInicio.Text = "lblRegistroIncidentesInicio";
            // 
            // panelBtRegAmenazas
            // 
            this.panelBtRegAmenazas.Controls.Add(this.btRegAmen);
            this.panelBtRegAmenazas.Location = new System.Drawing.Point(0, 438);
            this.panelBtRegAmenazas.Margin = new System.Windows.Forms.Padding(0);
            this.panelBtRegAmenazas.Name = "panelBtRegAmenazas";
            this.panelBtRegAmenazas.Size = new System.Drawing.Size(660, 70);
            this.panelBtRegAmenazas.TabIndex = 4;
            // 
            // btRegAmen
            // 
            this.btRegAmen.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btRegAmen.FlatAppearance.BorderSize = 0;
            this.btRegAmen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btRegAmen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btRegAmen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btRegAmen.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btRegAmen.ForeColor = System.Drawing.Color.White;
            this.btRegAmen.Image = global::AntiBotnetAddonIE.Resources.Icons.boton_full;
            this.btRegAmen.Location = new System.Drawing.Point(10, 15);
            this.btRegAmen.Margin = new System.Windows.Forms.Padding(0);
            this.btRegAmen.Name = "btRegAmen";
            this.btRegAmen.Size = new System.Drawing.Size(308, 39);
            this.btRegAmen.TabIndex = 0;
            this.btRegAmen.Text = "Mostrar registro de amenazas completo";
            this.btRegAmen.UseVisualStyleBackColor = true;
            this.btRegAmen.Click += new System.EventHandler(this.BtRegAmenClick);
            this.btRegAmen.MouseEnter += new System.EventHandler(this.BtRegAmenMouseEnter);
            this.btRegAmen.MouseLeave += new System.EventHandler(this.BtRegAmenMouseLeave);
            // 
            // panelInferiorInicio
            // 
            this.panelInferiorInicio.Controls.Add(this.lb3FinalInicio);
            this.panelInferiorInicio.Controls.Add(this.lb2FinalInicio);
            this.panelInferiorInicio.Controls.Add(this.lb1FinalInicio);
            this.panelInferiorInicio.Controls.Add(this.pbSeparadorFinalInicio);
            this.panelInferiorInicio.Location = new System.Drawing.Point(0, 508);
            this.panelInferiorInicio.Margin = new System.Windows.Forms.Padding(0);
            this.panelInferiorInicio.Name = "panelInferiorInicio";
            this.panelInferiorInicio.Size = new System.Drawing.Size(660, 90);
            this.panelInferiorInicio.TabIndex = 5;
            // 
            // lb3FinalInicio
            // 
            this.lb3FinalInicio.Cursor = System.Windows.Forms.Cursors.Default;
            this.lb3FinalInicio.DisabledLinkColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.lb3FinalInicio.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb3FinalInicio.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.lb3FinalInicio.LinkArea = new System.Windows.Forms.LinkArea(11, 16);
            this.lb3FinalInicio.Location = new System.Drawing.Point(10, 0);
            this.lb3FinalInicio.Margin = new System.Windows.Forms.Padding(10);
            this.lb3FinalInicio.Name = "lb3FinalInicio";
            this.lb3FinalInicio.Size = new System.Drawing.Size(640, 15);
            this.lb3FinalInicio.TabIndex = 4;
            this.lb3FinalInicio.TabStop = true;
            this.lb3FinalInicio.Text = "Por favor, danos tu opinión sobre este servicio. ¡Sólo te llevará 1 minuto!";
            this.lb3FinalInicio.UseCompatibleTextRendering = true;
            this.lb3FinalInicio.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Lb3FinalInicioLinkClicked);
            // 
            // lb2FinalInicio
            // 
            this.lb2FinalInicio.Cursor = System.Windows.Forms.Cursors.Default;
            this.lb2FinalInicio.DisabledLinkColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.lb2FinalInicio.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb2FinalInicio.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.lb2FinalInicio.LinkArea = new System.Windows.Forms.LinkArea(0, 32);
            this.lb2FinalInicio.Location = new System.Drawing.Point(10, 68);
            this.lb2FinalInicio.Margin = new System.Windows.Forms.Padding(10);
            this.lb2FinalInicio.Name = "lb2FinalInicio";
            this.lb2FinalInicio.Size = new System.Drawing.Size(640, 15);
            this.lb2FinalInicio.TabIndex = 3;
            this.lb2FinalInicio.TabStop = true;
            this.lb2FinalInicio.Text = "Aviso legal y condiciones de uso";
            this.lb2FinalInicio.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Lb2FinalInicioLinkClicked);
            // 
            // lb1FinalInicio
            // 
            this.lb1FinalInicio.Cursor = System.Windows.Forms.Cursors.Default;
            this.lb1FinalInicio.DisabledLinkColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.lb1FinalInicio.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb1FinalInicio.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.lb1FinalInicio.LinkArea = new System.Windows.Forms.LinkArea(79, 35);
            this.lb1FinalInicio.Location = new System.Drawing.Point(10, 35);
            this.lb1FinalInicio.Margin = new System.Windows.Forms.Padding(10);
            this.lb1FinalInicio.Name = "lb1FinalInicio";
            this.lb1FinalInicio.Size = new System.Drawing.Size(640, 30);
            this.lb1FinalInicio.TabIndex = 2;
            this.lb1FinalInicio.TabStop = true;
            this.lb1FinalInicio.Text = "Este plugin de Internet Explorer forma parte de los servicios Antibotnet de la Pl" +
                "ataforma Ficticia de Usuarios Web.";
            this.lb1FinalInicio.UseCompatibleTextRendering = true;
            this.lb1FinalInicio.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Lb1FinalInicioLinkClicked);
            // 
            // pbSeparadorFinalInicio
            // 
            this.pbSeparadorFinalInicio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbSeparadorFinalInicio.Image = global::AntiBotnetAddonIE.Resources.Icons.lineaamp;
            this.pbSeparadorFinalInicio.Location = new System.Drawing.Point(0, 15);
            this.pbSeparadorFinalInicio.Margin = new System.Windows.Forms.Padding(0);
            this.pbSeparadorFinalInicio.Name = "pbSeparadorFinalInicio";
            this.pbSeparadorFinalInicio.Size = new System.Drawing.Size(660, 15);
            this.pbSeparadorFinalInicio.TabIndex = 0;
            this.pbSeparadorFinalInicio.TabStop = false;
            // 
            // FormularioPrincipal
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(674, 721);
            this.Controls.Add(this.panelContenedorGlobal);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(680, 750);
            this.MinimumSize = new System.Drawing.Size(680, 750);
            this.Name = "FormularioPrincipal";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Servicio AntiBotnet";
            this.panelContenedorGlobal.ResumeLayout(false);
            this.panelConfiguracion.ResumeLayout(false);
            this.panelCabConf.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb2CabConf)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb1CabConf)).EndInit();
            this.panelConActConf.ResumeLayout(false);
            this.panelConActConf.PerformLayout();
            this.panelChActConf.ResumeLayout(false);
            this.panelChActConf.PerformLayout();
            this.panelTxtFondoConf.ResumeLayout(false);
            this.panelBtSalirconf.ResumeLayout(false);
            this.panelRegistroAmenazas.ResumeLayout(false);
            this.panelCabRegAmen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb2CabRegAmen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb1CabRegAmen)).EndInit();
            this.panelRegHistRegAmen.ResumeLayout(false);
            this.panelFondoRegHistRegAmen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRegAmen)).EndInit();
            this.panelBtSalirRegAmen.ResumeLayout(false);
            this.panelInicio.ResumeLayout(false);
            this.panelInicio.PerformLayout();
            this.panelCabeceraInicio.ResumeLayout(false);
            this.panelBtnCabeceraInicio.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbCabeceraInicio)).EndInit();
            this.panelInfoServicioInicio.ResumeLayout(false);
            this.panelEstadoContenedorInicio.ResumeLayout(false);
            this.panelEstadoContenedorInicio.PerformLayout();
            this.panelEstadoSinInfoInicio.ResumeLayout(false);
            this.panelEstadoSinInfoCabeceraInicio.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbEstadoSinInfoInicio)).EndInit();
            this.panelEstadoErrorConexionInicio.ResumeLayout(false);
            this.panelCabeceraEstadoErrorConInicio.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbEstadoErrorConInicio)).EndInit();
            this.panelEstadoAmenInicio.ResumeLayout(false);
            this.panelEstadoAmenInicio.PerformLayout();
            this.panelEstadoAmenInfoAmpliadaInicio.ResumeLayout(false);
            this.panelCabeceraEstadoAmenInicio.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbEstadoAmenInicio)).EndInit();
            this.panelEstadoPluginDesInicio.ResumeLayout(false);
            this.panelCabeceraEstadoPluginDesInicio.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbEstadoPluginDesInicio)).EndInit();
            this.panelEstadoPositivoInicio.ResumeLayout(false);
            this.panelEstadoPositivoInicio.PerformLayout();
            this.panelEstadoPositivoInfoAmpliadaInicio.ResumeLayout(false);
            this.panelEstadoPositivoCabeceraInicio.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbEstadoPositivoInicio)).EndInit();
            this.panelEstadoNegativoInicio.ResumeLayout(false);
            this.panelEstadoNegativoInicio.PerformLayout();
            this.panelEstadoNegativoInfoAmpliadaInicio.ResumeLayout(false);
            this.panelEstadoNegativoCabeceraInicio.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbEstadoNegativoInicio)).EndInit();
            this.panelTablaIncidentesInicio.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvIncidentes)).EndInit();
            this.panelBtRegAmenazas.ResumeLayout(false);
            this.panelInferiorInicio.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbSeparadorFinalInicio)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Disposed by Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelContenedorGlobal;
        /// <summary>
        /// The three screen panels below share location and size, and the navigation methods switch
        /// between them by z-order.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel panelInicio;
        private System.Windows.Forms.FlowLayoutPanel panelRegistroAmenazas;
        private System.Windows.Forms.FlowLayoutPanel panelConfiguracion;
        private System.Windows.Forms.Panel panelCabeceraInicio;
        private System.Windows.Forms.PictureBox pbCabeceraInicio;
        private System.Windows.Forms.Panel panelBtnCabeceraInicio;
        private System.Windows.Forms.Button btCabeceraInicioInfo;
        private System.Windows.Forms.Button btCabeceraInicioConf;
        private System.Windows.Forms.Panel panelInfoServicioInicio;
        private System.Windows.Forms.LinkLabel lblDescServicioInicio;
        private System.Windows.Forms.Label lblInfoServicioInicio;
        /// <summary>
        /// Holds the six status panels, which all sit at (10,10); it auto-sizes, so a grown
        /// extra-info section enlarges it.
        /// </summary>
        private PanelDobleBuffer panelEstadoContenedorInicio;
        private PanelDobleBuffer panelEstadoPositivoInicio;
        private PanelDobleBuffer panelEstadoAmenInicio;
        private PanelDobleBuffer panelEstadoErrorConexionInicio;
        private PanelDobleBuffer panelEstadoPluginDesInicio;
        private PanelDobleBuffer panelEstadoSinInfoInicio;
        private PanelDobleBuffer panelEstadoNegativoInicio;
        private System.Windows.Forms.Label lblCabeceraEstadoAmenInicio;
        private System.Windows.Forms.PictureBox pbEstadoAmenInicio;
        private System.Windows.Forms.PictureBox pbEstadoErrorConInicio;
        private System.Windows.Forms.Label lblCabeceraEstadoErrorConInicio;
        private System.Windows.Forms.PictureBox pbEstadoPluginDesInicio;
        private System.Windows.Forms.LinkLabel lblPluginDescInicio;
        private System.Windows.Forms.Label lblEstadoSinInfoInicio;
        private System.Windows.Forms.PictureBox pbEstadoSinInfoInicio;
        private System.Windows.Forms.Label lblEstadoNegativoCabeceraInicio;
        private System.Windows.Forms.PictureBox pbEstadoNegativoInicio;
        private System.Windows.Forms.PictureBox pbEstadoPositivoInicio;
        private System.Windows.Forms.Label lblEstadoPositivoCabeceraInicio;
        private System.Windows.Forms.Panel panelTablaIncidentesInicio;
        private System.Windows.Forms.Label lblRegistroIncidentesInicio;
        /// <summary>
        /// Start-screen grid; it shares its click handler and column layout (link columns at 4 and
        /// 5) with dgvRegAmen.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvIncidentes;
        private System.Windows.Forms.Label lblAmpliaInfoEstadoAmenInicio;
        private System.Windows.Forms.LinkLabel lbl1EstadoAmenInfoAmpliadaInicio;
        private System.Windows.Forms.LinkLabel lbl2EstadoAmenInfoAmpliadaInicio;
        private System.Windows.Forms.Label lblAmpliaInfoEstadoPositivoInicio;
        private System.Windows.Forms.LinkLabel lblEstadoPositivoInfoAmpliadaInicio;
        private System.Windows.Forms.Label lblAmpliaInfoEstadoNegativoInicio;
        private PanelDobleBuffer panelEstadoNegativoInfoAmpliadaInicio;
        private System.Windows.Forms.LinkLabel lbl2EstadoNegativoInfoAmpliadaInicio;
        private System.Windows.Forms.LinkLabel lbl1EstadoNegativoInfoAmpliadaInicio;
        private System.Windows.Forms.Panel panelBtRegAmenazas;
        private System.Windows.Forms.Button btRegAmen;
        private System.Windows.Forms.Panel panelInferiorInicio;
        private System.Windows.Forms.PictureBox pbSeparadorFinalInicio;
        private System.Windows.Forms.LinkLabel lb1FinalInicio;
        private System.Windows.Forms.LinkLabel lb2FinalInicio;
        private System.Windows.Forms.Panel panelCabConf;
        private System.Windows.Forms.PictureBox pb2CabConf;
        private System.Windows.Forms.PictureBox pb1CabConf;
        private System.Windows.Forms.Panel panelConActConf;
        private System.Windows.Forms.Label lblTitConActConf;
        private System.Windows.Forms.Label lblTxtConActConf;
        private System.Windows.Forms.RadioButton rbDesConActConf;
        private System.Windows.Forms.RadioButton rbActConActConf;
        private System.Windows.Forms.Panel panelChActConf;
        private System.Windows.Forms.RadioButton rb30ChConActConf;
        private System.Windows.Forms.RadioButton rb15ChConActConf;
        private System.Windows.Forms.Label lbTxtChActConf;
        private System.Windows.Forms.Label lbTitChActConf;
        private System.Windows.Forms.RadioButton rb1ChConActConf;
        private System.Windows.Forms.Panel panelTxtFondoConf;
        private System.Windows.Forms.LinkLabel lb1FondoConf;
        private System.Windows.Forms.Panel panelBtSalirconf;
        private System.Windows.Forms.Button btSalConf;
        private System.Windows.Forms.Panel panelCabRegAmen;
        private System.Windows.Forms.PictureBox pb2CabRegAmen;
        private System.Windows.Forms.PictureBox pb1CabRegAmen;
        private System.Windows.Forms.Panel panelRegHistRegAmen;
        private System.Windows.Forms.Label lbTitRegHisRegAmen;
        private System.Windows.Forms.Panel panelBtSalirRegAmen;
        private System.Windows.Forms.Button btSalirRegAmen;
        private System.Windows.Forms.Button bt1LimpiarHistAmenRegAmen;
        private System.Windows.Forms.Button bt2LimpiarHistAmenRegAmen;
        /// <summary>
        /// Full-history grid; MuestraBarraVertical decides its scroll bars from the row count.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvRegAmen;
        private System.Windows.Forms.Panel panelFondoRegHistRegAmen;
        private System.Windows.Forms.LinkLabel lb3FinalInicio;
        private PanelDobleBuffer panelEstadoSinInfoCabeceraInicio;
        private PanelDobleBuffer panelCabeceraEstadoAmenInicio;
        private PanelDobleBuffer panelCabeceraEstadoErrorConInicio;
        private PanelDobleBuffer panelCabeceraEstadoPluginDesInicio;
        private PanelDobleBuffer panelEstadoPositivoCabeceraInicio;
        private PanelDobleBuffer panelEstadoNegativoCabeceraInicio;
        private PanelDobleBuffer panelEstadoAmenInfoAmpliadaInicio;
        private PanelDobleBuffer panelEstadoPositivoInfoAmpliadaInicio;
        /// <summary>
        /// Column order in both grids has to match the value order passed to Rows.Insert in
        /// CargarHistoricoAmenazas.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn fechaIncidentesClmInicio;
        private System.Windows.Forms.DataGridViewTextBoxColumn ipIncidentesClmInicio;
        private System.Windows.Forms.DataGridViewTextBoxColumn amenazaIncidentesClmInicio;
        private System.Windows.Forms.DataGridViewTextBoxColumn ssooIncidentesClmInicio;
        private System.Windows.Forms.DataGridViewLinkColumn enlacesClmIncidentesInicio;
        /// <summary>
        /// Sixth column (index 5) of the start grid, which carries the information links.
        /// </summary>
        private System.Windows.Forms.DataGridViewLinkColumn Información;
        private System.Windows.Forms.DataGridViewTextBoxColumn fechaIncidentesClmRegAmen;
        private System.Windows.Forms.DataGridViewTextBoxColumn ipIncidentesClmRegAmen;
        private System.Windows.Forms.DataGridViewTextBoxColumn amenazaIncidentesClmRegAmen;
        private System.Windows.Forms.DataGridViewTextBoxColumn ssooIncidentesClmRegAmen;
        private System.Windows.Forms.DataGridViewLinkColumn enlacesIncidentesClmRegAmen;
        /// <summary>
        /// Sixth column (index 5) of the log grid; its header reads Información, and it carries the
        /// information links like the start grid's sixth column.
        /// </summary>
        private System.Windows.Forms.DataGridViewLinkColumn Desinfeccion;
        private System.Windows.Forms.LinkLabel lb2FondoConf;
    #endregion

        /// <summary>
        /// Result of ObtenerEstadoFormulario; each value selects one Carga method in
        /// VisualizarEstado.
        /// </summary>
        private enum EstadoFormulario
        {
            POSITIVO,
            NEGATIVO,
            CON_AMENAZAS,
            ERROR_SERVICIO,
            DESACTIVADO,
            SIN_CHEQUEO
        }
    }
}
