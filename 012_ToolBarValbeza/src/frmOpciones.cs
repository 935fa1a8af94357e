/*
 * A Windows Forms options dialog collects a refresh interval, a computer type, a disk count and
 * four monitor counts. It turns these into weighted totals and saves them as "Key:value" lines in
 * a per-user text file. cmdAceptar_Click computes the totals into the private fields, writes eight
 * lines and closes the form. strLeer reads the same file back in the same order and restores both
 * the fields and the spin boxes. hsTSistema maps each combo index to a per-type value, and
 * ValoresSistema fills it once per instance, either from Load or from strLeer.
 */
#nullable disable
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace ToolBarValbeza;

[DesignerGenerated()]
public class frmOpciones : Form
{
    private IContainer components;

    /// <summary>
    /// Weight per hard disk, multiplied by the lbDiscos count; strLeer divides by it to get the
    /// count back, e.g. 3 disks are stored as 45 and read back as 45 / 15 = 3.
    /// </summary>
    private const int DiscoDuros = 15;

    /// <summary>
    /// The four monitor weights are each multiplied by their spin-box count and summed into
    /// intMonitor, e.g. one small tube and two large flat screens give 73 + 2 * 38 = 149.
    /// </summary>
    private const int MTubo = 73;

    private const int MTubo19 = 122;

    private const int MPlano = 25;

    private const int MPlano19 = 38;

    /// <summary>
    /// Set to true only after cmdAceptar_Click has written the file; Cancel sets it back to false.
    /// </summary>
    private bool bAceptar;

    /// <summary>
    /// Held in milliseconds: the interval box is in seconds and is multiplied by 1000, so 5 seconds
    /// becomes 5000.
    /// </summary>
    private int intRefresco;

    /// <summary>
    /// Holds the hsTSistema value for the chosen computer type, not the combo index itself.
    /// </summary>
    private int intTipoSistema;

    private int intDisco;

    private int intMonitor;

    /// <summary>
    /// The hashtable is created before the Load handler can run, so frmOpciones_Load and strLeer
    /// always find it allocated.
    /// </summary>
    public frmOpciones()
    {
        Load += frmOpciones_Load;
        hsTSistema = new Hashtable();
        bAceptar = false;
        InitializeComponent();
    }

    [DebuggerNonUserCode()]
    protected override void Dispose(bool disposing)
    {
        try
        {
            if (disposing && components is not null)
            {
                components.Dispose();
            }
        }
        finally
        {
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// The spin-box limits set here bound every computed total: disks run from 1 to 5, the interval
    /// from 5 to 120 seconds, and each monitor box from 0 to 5.
    /// </summary>
    [DebuggerStepThrough()]
    private void InitializeComponent()
    {
        cmdCancelar = new Button();
        cmdCancelar.Click += cmdCancelar_Click;
        cmdAceptar = new Button();
        cmdAceptar.Click += cmdAceptar_Click;
        Label7 = new Label();
        Label8 = new Label();
        Label9 = new Label();
        Label10 = new Label();
        Label11 = new Label();
        cbEquipo = new ComboBox();
        Label6 = new Label();
        Label4 = new Label();
        Label3 = new Label();
        Label1 = new Label();
        Label2 = new Label();
        lblEquipo = new Label();
        lblIntervalo = new Label();
        Label5 = new Label();
        lbDiscos = new NumericUpDown();
        lbIntervalo = new NumericUpDown();
        lbMTubo = new NumericUpDown();
        lbTuboMayor19 = new NumericUpDown();
        lbPlanoMenor19 = new NumericUpDown();
        lbPlanoMayor19 = new NumericUpDown();
        ((ISupportInitialize)lbDiscos).BeginInit();
        ((ISupportInitialize)lbIntervalo).BeginInit();
        ((ISupportInitialize)lbMTubo).BeginInit();
        ((ISupportInitialize)lbTuboMayor19).BeginInit();
        ((ISupportInitialize)lbPlanoMenor19).BeginInit();
        ((ISupportInitialize)lbPlanoMayor19).BeginInit();
        SuspendLayout();

        // cmdCancelar
        cmdCancelar.Location = new Point(396, 257);
        cmdCancelar.Name = "cmdCancelar";
        cmdCancelar.Size = new Size(84, 24);
        cmdCancelar.TabIndex = 46;
        cmdCancelar.Text = "Cancelar";
        cmdCancelar.UseVisualStyleBackColor = true;

        // cmdAceptar
        cmdAceptar.Location = new Point(298, 257);
        cmdAceptar.Name = "cmdAceptar";
        cmdAceptar.Size = new Size(84, 24);
        cmdAceptar.TabIndex = 27;
        cmdAceptar.Text = "Aceptar";
        cmdAceptar.UseVisualStyleBackColor = true;

        // Label7
        Label7.AutoSize = true;
        Label7.Location = new Point(191, 220);
        Label7.Name = "Label7";
        Label7.Size = new Size(170, 13);
        Label7.TabIndex = 45;
        Label7.Text = "monitor(es) plano(s) de mas de 19\"";

        // Label8
        Label8.AutoSize = true;
        Label8.Location = new Point(191, 186);
        Label8.Name = "Label8";
        Label8.Size = new Size(182, 13);
        Label8.TabIndex = 44;
        Label8.Text = "monitor(es) plano(s) de menos de 19\"";

        // Label9
        Label9.AutoSize = true;
        Label9.Location = new Point(191, 152);
        Label9.Name = "Label9";
        Label9.Size = new Size(169, 13);
        Label9.TabIndex = 43;
        Label9.Text = "monitor(es) de tubo de mas de 19\"";

        // Label10
        Label10.AutoSize = true;
        Label10.Location = new Point(191, 118);
        Label10.Name = "Label10";
        Label10.Size = new Size(293, 13);
        Label10.TabIndex = 42;
        Label10.Text = "monitor(es) de tubo (los que no son planos) de menos de 19\"";

        // Label11
        Label11.AutoSize = true;
        Label11.Location = new Point(191, 83);
        Label11.Name = "Label11";
        Label11.Size = new Size(78, 13);
        Label11.TabIndex = 41;
        Label11.Text = "disco(s) duro(s)";

        // cbEquipo
        cbEquipo.DropDownStyle = ComboBoxStyle.DropDownList;
        cbEquipo.Font = new Font("Microsoft Sans Serif", 9.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        cbEquipo.FormattingEnabled = true;
        cbEquipo.Location = new Point(138, 45);
        cbEquipo.Name = "cbEquipo";
        cbEquipo.Size = new Size(210, 23);
        cbEquipo.TabIndex = 35;

        // Label6
        Label6.AutoSize = true;
        Label6.Location = new Point(12, 220);
        Label6.Name = "Label6";
        Label6.Size = new Size(97, 13);
        Label6.TabIndex = 34;
        Label6.Text = "Tu ordenador tiene";

        // Label4
        Label4.AutoSize = true;
        Label4.Location = new Point(12, 186);
        Label4.Name = "Label4";
        Label4.Size = new Size(97, 13);
        Label4.TabIndex = 33;
        Label4.Text = "Tu ordenador tiene";

        // Label3
        Label3.AutoSize = true;
        Label3.Location = new Point(12, 152);
        Label3.Name = "Label3";
        Label3.Size = new Size(97, 13);
        Label3.TabIndex = 32;
        Label3.Text = "Tu ordenador tiene";

        // Label1
        Label1.AutoSize = true;
        Label1.Location = new Point(12, 118);
        Label1.Name = "Label1";
        Label1.Size = new Size(97, 13);
        Label1.TabIndex = 31;
        Label1.Text = "Tu ordenador tiene";

        // Label2
        Label2.AutoSize = true;
        Label2.Location = new Point(12, 83);
        Label2.Name = "Label2";
        Label2.Size = new Size(97, 13);
        Label2.TabIndex = 30;
        Label2.Text = "Tu ordenador tiene";

        // lblEquipo
        lblEquipo.AutoSize = true;
        lblEquipo.Location = new Point(12, 49);
        lblEquipo.Name = "lblEquipo";
        lblEquipo.Size = new Size(108, 13);
        lblEquipo.TabIndex = 29;
        lblEquipo.Text = "Tienes un ordenador:";

        // lblIntervalo
        lblIntervalo.AutoSize = true;
        lblIntervalo.Location = new Point(12, 14);
        lblIntervalo.Name = "lblIntervalo";
        lblIntervalo.Size = new Size(131, 13);
        lblIntervalo.TabIndex = 28;
        lblIntervalo.Text = "Intervalo de actualización:";

        // Label5
        Label5.AutoSize = true;
        Label5.Location = new Point(208, 14);
        Label5.Name = "Label5";
        Label5.Size = new Size(53, 13);
        Label5.TabIndex = 48;
        Label5.Text = "segundos";

        // lbDiscos
        lbDiscos.Location = new Point(130, 80);
        lbDiscos.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
        lbDiscos.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        lbDiscos.Name = "lbDiscos";
        lbDiscos.Size = new Size(46, 20);
        lbDiscos.TabIndex = 49;
        lbDiscos.Value = new decimal(new int[] { 1, 0, 0, 0 });

        // lbIntervalo
        lbIntervalo.Location = new Point(150, 12);
        lbIntervalo.Maximum = new decimal(new int[] { 120, 0, 0, 0 });
        lbIntervalo.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
        lbIntervalo.Name = "lbIntervalo";
        lbIntervalo.Size = new Size(46, 20);
        lbIntervalo.TabIndex = 50;
        lbIntervalo.Value = new decimal(new int[] { 5, 0, 0, 0 });

        // lbMTubo
        lbMTubo.Location = new Point(130, 116);
        lbMTubo.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
        lbMTubo.Name = "lbMTubo";
        lbMTubo.Size = new Size(46, 20);
        lbMTubo.TabIndex = 51;

        // lbTuboMayor19
        lbTuboMayor19.Location = new Point(130, 151);
        lbTuboMayor19.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
        lbTuboMayor19.Name = "lbTuboMayor19";
        lbTuboMayor19.Size = new Size(46, 20);
        lbTuboMayor19.TabIndex = 52;

        // lbPlanoMenor19
        lbPlanoMenor19.Location = new Point(130, 186);
        lbPlanoMenor19.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
        lbPlanoMenor19.Name = "lbPlanoMenor19";
        lbPlanoMenor19.Size = new Size(46, 20);
        lbPlanoMenor19.TabIndex = 53;
        lbPlanoMenor19.Value = new decimal(new int[] { 1, 0, 0, 0 });

        // lbPlanoMayor19
        lbPlanoMayor19.Location = new Point(130, 218);
        lbPlanoMayor19.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
        lbPlanoMayor19.Name = "lbPlanoMayor19";
        lbPlanoMayor19.Size = new Size(46, 20);
        lbPlanoMayor19.TabIndex = 54;

        // frmOpciones
        AutoScaleDimensions = new SizeF(6.0f, 13.0f);
        AutoScaleMode = AutoScaleMode.Font;
        AutoSize = true;
        ClientSize = new Size(497, 293);
        Controls.Add(lbPlanoMayor19);
        Controls.Add(lbPlanoMenor19);
        Controls.Add(lbTuboMayor19);
        Controls.Add(lbMTubo);
        Controls.Add(lbIntervalo);
        Controls.Add(lbDiscos);
        Controls.Add(Label5);
        Controls.Add(cmdCancelar);
        Controls.Add(cmdAceptar);
        Controls.Add(Label7);
        Controls.Add(Label8);
        Controls.Add(Label9);
        Controls.Add(Label10);
        Controls.Add(Label11);
        Controls.Add(cbEquipo);
        Controls.Add(Label6);
        Controls.Add(Label4);
        Controls.Add(Label3);
        Controls.Add(Label1);
        Controls.Add(Label2);
        Controls.Add(lblEquipo);
        Controls.Add(lblIntervalo);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "frmOpciones";
        ShowIcon = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Opciones de barra de herramientas de Valbeza";
        ((ISupportInitialize)lbDiscos).EndInit();
        ((ISupportInitialize)lbIntervalo).EndInit();
        ((ISupportInitialize)lbMTubo).EndInit();
        ((ISupportInitialize)lbTuboMayor19).EndInit();
        ((ISupportInitialize)lbPlanoMenor19).EndInit();
        ((ISupportInitialize)lbPlanoMayor19).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }

    [field: AccessedThroughProperty("cmdCancelar")]
    internal virtual Button cmdCancelar { get; [MethodImpl(MethodImplOptions.Synchronized)]
    [DebuggerNonUserCode()]
    set; }

    [field: AccessedThroughProperty("cmdAceptar")]
    internal virtual Button cmdAceptar { get; [MethodImpl(MethodImplOptions.Synchronized)]
    [DebuggerNonUserCode()]
    set; }

    [field: AccessedThroughProperty("Label7")]
    internal virtual Label Label7 { get; [MethodImpl(MethodImplOptions.Synchronized)]
    [DebuggerNonUserCode()]
    set; }

    [field: AccessedThroughProperty("Label8")]
    internal virtual Label Label8 { get; [MethodImpl(MethodImplOptions.Synchronized)]
    [DebuggerNonUserCode()]
    set; }

    [field: AccessedThroughProperty("Label9")]
    internal virtual Label Label9 { get; [MethodImpl(MethodImplOptions.Synchronized)]
    [DebuggerNonUserCode()]
    set; }

    [field: AccessedThroughProperty("Label10")]
    internal virtual Label Label10 { get; [MethodImpl(MethodImplOptions.Synchronized)]
    [DebuggerNonUserCode()]
    set; }

    [field: AccessedThroughProperty("Label11")]
    internal virtual Label Label11 { get; [MethodImpl(MethodImplOptions.Synchronized)]
    [DebuggerNonUserCode()]
    set; }

    [field: AccessedThroughProperty("cbEquipo")]
    internal virtual ComboBox cbEquipo { get; [MethodImpl(MethodImplOptions.Synchronized)]
    [DebuggerNonUserCode()]
    set; }

    [field: AccessedThroughProperty("Label6")]
    internal virtual Label Label6 { get; [MethodImpl(MethodImplOptions.Synchronized)]
    [DebuggerNonUserCode()]
    set; }

    [field: AccessedThroughProperty("Label4")]
    internal virtual Label Label4 { get; [MethodImpl(MethodImplOptions.Synchronized)]
    [DebuggerNonUserCode()]
    set; }

    [field: AccessedThroughProperty("Label3")]
    internal virtual Label Label3 { get; [MethodImpl(MethodImplOptions.Synchronized)]
    [DebuggerNonUserCode()]
    set; }

    [field: AccessedThroughProperty("Label1")]
    internal virtual Label Label1 { get; [MethodImpl(MethodImplOptions.Synchronized)]
    [DebuggerNonUserCode()]
    set; }

    [field: AccessedThroughProperty("Label2")]
    internal virtual Label Label2 { get; [MethodImpl(MethodImplOptions.Synchronized)]
    [DebuggerNonUserCode()]
    set; }

    [field: AccessedThroughProperty("lblEquipo")]
    internal virtual Label lblEquipo { get; [MethodImpl(MethodImplOptions.Synchronized)]
    [DebuggerNonUserCode()]
    set; }

    [field: AccessedThroughProperty("lblIntervalo")]
    internal virtual Label lblIntervalo { get; [MethodImpl(MethodImplOptions.Synchronized)]
    [DebuggerNonUserCode()]
    set; }

    [field: AccessedThroughProperty("Label5")]
    internal virtual Label Label5 { get; [MethodImpl(MethodImplOptions.Synchronized)]
    [DebuggerNonUserCode()]
    set; }

    [field: AccessedThroughProperty("lbDiscos")]
    internal virtual NumericUpDown lbDiscos { get; [MethodImpl(MethodImplOptions.Synchronized)]
    [DebuggerNonUserCode()]
    set; }

    [field: AccessedThroughProperty("lbIntervalo")]
    internal virtual NumericUpDown lbIntervalo { get; [MethodImpl(MethodImplOptions.Synchronized)]
    [DebuggerNonUserCode()]
    set; }

    [field: AccessedThroughProperty("lbMTubo")]
    internal virtual NumericUpDown lbMTubo { get; [MethodImpl(MethodImplOptions.Synchronized)]
    [DebuggerNonUserCode()]
    set; }

    [field: AccessedThroughProperty("lbTuboMayor19")]
    internal virtual NumericUpDown lbTuboMayor19 { get; [MethodImpl(MethodImplOptions.Synchronized)]
    [DebuggerNonUserCode()]
    set; }

    [field: AccessedThroughProperty("lbPlanoMenor19")]
    internal virtual NumericUpDown lbPlanoMenor19 { get; [MethodImpl(MethodImplOptions.Synchronized)]
    [DebuggerNonUserCode()]
    set; }

    [field: AccessedThroughProperty("lbPlanoMayor19")]
    internal virtual NumericUpDown lbPlanoMayor19 { get; [MethodImpl(MethodImplOptions.Synchronized)]
    [DebuggerNonUserCode()]
    set; }

    /// <summary>
    /// Keys are the combo indices 0 to 5, so the order of the items added to cbEquipo must match
    /// the order of the keys.
    /// </summary>
    private Hashtable hsTSistema;

    /// <summary>
    /// Callers read this after the dialog closes to tell a saved result from a cancelled one.
    /// </summary>
    public bool Aceptar
    {
        get
        {
            return bAceptar;
        }
        set
        {
            bAceptar = value;
        }
    }

    public int Refresco
    {
        get
        {
            return intRefresco;
        }
        set
        {
            intRefresco = value;
        }
    }

    public int TipoSistema
    {
        get
        {
            return intTipoSistema;
        }
        set
        {
            intTipoSistema = value;
        }
    }

    public int Disco
    {
        get
        {
            return intDisco;
        }
        set
        {
            intDisco = value;
        }
    }

    public int Monitor
    {
        get
        {
            return intMonitor;
        }
        set
        {
            intMonitor = value;
        }
    }

    /// <summary>
    /// The count check skips filling when strLeer has already filled the table on this instance.
    /// </summary>
    private void frmOpciones_Load(object sender, EventArgs e)
    {
        if (hsTSistema.Count == 0)
            ValoresSistema();
    }

    /// <summary>
    /// Hashtable.Add throws ArgumentException on a duplicate key, so this may run only once per
    /// form instance; selecting index 0 gives the combo a valid default.
    /// </summary>
    private void ValoresSistema()
    {
        hsTSistema.Add(0, 100);
        hsTSistema.Add(1, 146);
        hsTSistema.Add(2, 250);
        hsTSistema.Add(3, 12);
        hsTSistema.Add(4, 22);
        hsTSistema.Add(5, 36);
        cbEquipo.Items.Add("Sobremesa normal");
        cbEquipo.Items.Add("Sobremesa multimedia");
        cbEquipo.Items.Add("Sobremesa juego");
        cbEquipo.Items.Add("Portátil normal");
        cbEquipo.Items.Add("Potátil multimedia");
        cbEquipo.Items.Add("Portátil juego");
        cbEquipo.SelectedIndex = 0;
    }

    /// <summary>
    /// The file path is the cookies folder next to the working directory, named after the Windows
    /// user name. StreamWriter without append replaces the file, and strLeer depends on the order
    /// of the lines written here.
    /// </summary>
    private void cmdAceptar_Click(object sender, EventArgs e)
    {
        string current = $"..\\cookies\\{Environment.UserName}@valbezaToolbar.txt";
        var s = new StreamWriter(current);
        bAceptar = true;
        // Checked arithmetic would throw OverflowException, but the spin-box limits keep the
        // values small: at most 120000 milliseconds here and 5 * (73 + 122 + 25 + 38) = 1290 for
        // the monitors.
        intRefresco = checked((int)Math.Round(Conversions.ToDouble(lbIntervalo.Text) * 1000.0));
        intTipoSistema = Conversions.ToInteger(hsTSistema[cbEquipo.SelectedIndex]);
        intDisco = checked(Conversions.ToInteger(lbDiscos.Text) * DiscoDuros);
        intMonitor = checked(Conversions.ToInteger(lbMTubo.Text) * MTubo + Conversions.ToInteger(lbTuboMayor19.Text) * MTubo19 + Conversions.ToInteger(lbPlanoMenor19.Text) * MPlano + Conversions.ToInteger(lbPlanoMayor19.Text) * MPlano19);
        string value = "Refresco:" + intRefresco;
        s.WriteLine(value);
        // Saves the combo index rather than the table value; strLeer looks the value up again from
        // this index.
        value = "Sistema:" + Conversions.ToString(cbEquipo.SelectedIndex);
        s.WriteLine(value);
        // The weighted disk total is saved, not the raw count; strLeer divides it by DiscoDuros to
        // recover the count.
        value = "Discos:" + Conversions.ToString(intDisco);
        s.WriteLine(value);
        value = "Monitor:" + Conversions.ToString(intMonitor);
        s.WriteLine(value);
        value = "MTubo:" + lbMTubo.Text;
        s.WriteLine(value);
        value = "TuboMayor19:" + lbTuboMayor19.Text;
        s.WriteLine(value);
        value = "PlanoMenor19:" + lbPlanoMenor19.Text;
        s.WriteLine(value);
        value = "PlanoMayor19:" + lbPlanoMayor19.Text;
        s.WriteLine(value);
        s.Close();
        value = "";
        Close();
    }

    /// <summary>
    /// Closes without touching the file or the computed fields.
    /// </summary>
    private void cmdCancelar_Click(object sender, EventArgs e)
    {
        Aceptar = false;
        Close();
    }

    /// <summary>
    /// Returns false when the file is empty. Otherwise it restores the fields and the controls and
    /// returns true. A file with fewer than eight lines makes ReadLine return null, and the next
    /// Substring call then throws.
    /// </summary>
    internal bool strLeer()
    {
        string current = $"..\\cookies\\{Environment.UserName}@valbezaToolbar.txt";
        int intSistema;
        StreamReader s;
        // Opening a writer in append mode creates the file if it is missing without clearing
        // existing content, so the reader below always finds a file.
        var sw = new StreamWriter(current, true);
        sw.Close();
        s = new StreamReader(current, true);
        string value = s.ReadLine();
        if (value is null)
        {
            s.Close();
            return false;
        }
        else
        {
            // Each value is the text after the first colon, parsed with Conversions.ToInteger.
            intRefresco = Conversions.ToInteger(value.Substring(value.IndexOf(":") + 1));
            value = s.ReadLine();
            intSistema = Conversions.ToInteger(value.Substring(value.IndexOf(":") + 1));
            value = s.ReadLine();
            intDisco = Conversions.ToInteger(value.Substring(value.IndexOf(":") + 1));
            value = s.ReadLine();
            intMonitor = Conversions.ToInteger(value.Substring(value.IndexOf(":") + 1));
        }

        if (this is not null)
        {
            value = s.ReadLine();
            lbMTubo.Text = Conversions.ToString(Conversions.ToInteger(value.Substring(value.IndexOf(":") + 1)));
            value = s.ReadLine();
            lbTuboMayor19.Text = Conversions.ToString(Conversions.ToInteger(value.Substring(value.IndexOf(":") + 1)));
            value = s.ReadLine();
            lbPlanoMenor19.Text = Conversions.ToString(Conversions.ToInteger(value.Substring(value.IndexOf(":") + 1)));
            value = s.ReadLine();
            lbPlanoMayor19.Text = Conversions.ToString(Conversions.ToInteger(value.Substring(value.IndexOf(":") + 1)));
            // Converts milliseconds back to seconds for the spin box, e.g. 5000 becomes 5.
            lbIntervalo.Text = Conversions.ToString(intRefresco / 1000.0);
            // The table must be filled before the lookup; the saved index has to lie between 0 and
            // 5, or setting SelectedIndex throws.
            ValoresSistema();
            intTipoSistema = Conversions.ToInteger(hsTSistema[intSistema]);
            cbEquipo.SelectedIndex = intSistema;
            // Turns the weighted disk total back into a count, e.g. 45 / 15 = 3.
            lbDiscos.Text = Conversions.ToString(intDisco / (double)DiscoDuros);
        }

        s.Close();
        return true;
    }
}
