using System;
using System.IO;
using ToolBarValbeza;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The settings dialog keeps its file in ..\cookies beside the working folder, so each test
    /// works in a fresh folder pair.
    /// </summary>
    public class ValbezaTests : IDisposable
    {
        private readonly string oldDirectory = Environment.CurrentDirectory;
        private readonly string settingsFile;

        public ValbezaTests()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "work"));
            Directory.CreateDirectory(Path.Combine(root, "cookies"));
            Environment.CurrentDirectory = Path.Combine(root, "work");
            settingsFile = Path.Combine(root, "cookies", Environment.UserName + "@valbezaToolbar.txt");
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = oldDirectory;
        }

        private static frmOpciones Accept(int seconds, int system, int disks, int tubes, int flatsOver19)
        {
            var form = new frmOpciones();
            form.Show();
            form.lbIntervalo.Value = seconds;
            form.cbEquipo.SelectedIndex = system;
            form.lbDiscos.Value = disks;
            form.lbMTubo.Value = tubes;
            form.lbPlanoMenor19.Value = 0;
            form.lbPlanoMayor19.Value = flatsOver19;
            form.cmdAceptar.PerformClick();
            return form;
        }

        [Fact]
        public void LoadFillsTheSystemList()
        {
            using var form = new frmOpciones();
            form.Show();
            Assert.Equal(6, form.cbEquipo.Items.Count);
            Assert.Equal("Sobremesa normal", form.cbEquipo.SelectedItem);
        }

        [Fact]
        public void AceptarComputesTheFiguresAndWritesTheSettingsFile()
        {
            using var form = Accept(30, 4, 2, 1, 1);
            Assert.True(form.Aceptar);
            Assert.Equal(30000, form.Refresco);
            Assert.Equal(22, form.TipoSistema);
            Assert.Equal(30, form.Disco);
            Assert.Equal(73 + 38, form.Monitor);
            Assert.Equal(new[] { "Refresco:30000", "Sistema:4", "Discos:30", "Monitor:111", "MTubo:1", "TuboMayor19:0", "PlanoMenor19:0", "PlanoMayor19:1" },
                File.ReadAllLines(settingsFile));
        }

        [Fact]
        public void CancelarClosesWithoutAccepting()
        {
            var form = new frmOpciones();
            form.Show();
            form.cmdCancelar.PerformClick();
            Assert.False(form.Aceptar);
            Assert.True(form.IsDisposed);
            Assert.False(File.Exists(settingsFile));
        }

        [Fact]
        public void StrLeerReadsTheSavedSettingsBack()
        {
            using (var first = new frmOpciones())
            {
                // Nothing saved yet: the file is created empty and the fields stay as they are.
                Assert.False(first.strLeer());
                Assert.Equal(0, new FileInfo(settingsFile).Length);
            }
            Accept(30, 4, 2, 1, 1).Dispose();

            using var form = new frmOpciones();
            Assert.True(form.strLeer());
            // Load runs after strLeer has filled the list, and must not fill it twice.
            form.Show();
            Assert.Equal(6, form.cbEquipo.Items.Count);
            Assert.Equal(30000, form.Refresco);
            Assert.Equal(22, form.TipoSistema);
            Assert.Equal(30, form.Disco);
            Assert.Equal(111, form.Monitor);
            Assert.Equal(4, form.cbEquipo.SelectedIndex);
            Assert.Equal("30", form.lbIntervalo.Text);
            Assert.Equal("2", form.lbDiscos.Text);
            Assert.Equal("1", form.lbPlanoMayor19.Text);
        }
    }
}
