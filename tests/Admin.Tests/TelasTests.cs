/*
 * Drives the app's pages end to end through Tela commands, as a person would, and checks the page
 * text, the SQLite file and the lines the phone classes write to standard output. Each test builds
 * a fresh App over its own temporary folder. Alerts are answered from a queue that the test fills
 * beforehand. Records a page should list are written straight into the database file before the
 * page opens. Because Xamarin.Forms state and the redirected console are static, the tests run one
 * at a time.
 */
using Admin;
using Admin.Dados;
using Admin.Telas;
using Phone;
using SQLite;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

// Xamarin.Forms keeps its application, messages and services in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Admin.Tests
{
    /// <summary>Each test starts the app as stubs/Phone does, on a new data folder, and uses it as a person would.</summary>
    public class TelasTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own empty data folder
        /// and database, and Dispose deletes it.
        /// </summary>
        readonly string pasta = Directory.CreateTempSubdirectory().FullName;
        /// <summary>
        /// Collects the ALERT, TOAST, AD, SHARE and OPEN lines that Telefone and the phone classes
        /// write, so the assertions can search for them.
        /// </summary>
        readonly StringWriter saida = new StringWriter();
        /// <summary>
        /// Telefone takes one answer per alert in order, so the answers must be queued in the order
        /// the alerts appear; an alert with nothing queued makes Dequeue throw
        /// InvalidOperationException.
        /// </summary>
        readonly Queue<string> respostas = new Queue<string>();

        public TelasTests()
        {
            // The value fields expect "N" to give two decimals, as on the phone.
            CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            // The output is redirected and the answer source is set before Iniciar, so any alert
            // or message raised while the app starts is captured and answered too.
            Console.SetOut(saida);
            Telefone.Resposta = respostas.Dequeue;
            // Iniciar unsubscribes its alert handler before subscribing it again, so starting a
            // new App for each test leaves exactly one handler answering alerts.
            Telefone.Iniciar(pasta);
        }

        public void Dispose() => Directory.Delete(pasta, true);

        /// <summary>
        /// The command text is the failure message, so a failing run names the tap, type or pick
        /// that found nothing on the page.
        /// </summary>
        void Fazer(params string[] comandos)
        {
            foreach (var comando in comandos)
            {
                Assert.True(Tela.Executar(comando), comando);
            }
        }

        void Responder(params string[] botoes) => Array.ForEach(botoes, respostas.Enqueue);

        /// <summary>
        /// Opens the file the app itself uses: Caminho joins Telefone.Pasta, which Iniciar set to
        /// this test's folder, with the file name.
        /// </summary>
        SQLiteConnection Banco() => new SQLiteConnection(Path.Combine(pasta, "database.sqlite"));

        /// <summary>
        /// CreateTable comes first so the query also works before the app has created the table;
        /// ordering by Id gives the records back in the order they were stored.
        /// </summary>
        List<Conteudo> Registros()
        {
            using (var banco = Banco())
            {
                banco.CreateTable<Conteudo>();
                return banco.Table<Conteudo>().OrderBy(c => c.Id).ToList();
            }
        }

        void Gravar(params Conteudo[] registros)
        {
            using (var banco = Banco())
            {
                banco.CreateTable<Conteudo>();
                banco.InsertAll(registros);
            }
        }

        /// <summary>
        /// Only the name varies in most tests; the fixed day, time, employee and registration date
        /// let the pages' text be compared exactly.
        /// </summary>
        static Conteudo Cliente(string nome, string servico = "Barba", string valor = "10.00", string observacao = "") => new Conteudo
        {
            NomeCliente = nome, ServicoCliente = servico, ValorCliente = valor, Observacao = observacao,
            DataCliente = "Terça", HoraCliente = "10:00", Funcionario = "Rita", DataCadastro = "01/12/2026 09:00"
        };

        T Campo<T>(string nome) where T : Element => Tela.Atual.FindByName<T>(nome);

        // The backspace key: the field loses its last character.
        void Apagar(string nome)
        {
            var campo = Campo<Entry>(nome);
            // Text is set directly rather than through a "type" command, which would clear the
            // field first; the app's value formatting then runs on the shortened digits.
            campo.Text = campo.Text.Remove(campo.Text.Length - 1);
        }

        [Fact]
        public void Menu_abre_cada_pagina_e_Comissao_mostra_o_anuncio()
        {
            var paginas = new Dictionary<string, Type>
            {
                ["Cadastrar"] = typeof(Cadastrar), ["Lista"] = typeof(Gerenciar), ["Comissão"] = typeof(Calcular),
                ["Dicas"] = typeof(Dicas), ["Sobre"] = typeof(Sobre)
            };
            foreach (var pagina in paginas)
            {
                // Each tap names a menu button, and "back" pops to MainPage, so every page is
                // opened from the menu.
                Fazer("tap " + pagina.Key);
                Assert.IsType(pagina.Value, Tela.Atual);
                Fazer("back");
            }
            // ShowInterstitial writes this line, so at least one page in the loop must have shown
            // an interstitial.
            Assert.Contains("AD interstitial", saida.ToString());
        }

        [Fact]
        public void Cadastrar_salva_cada_campo_e_pergunta_se_cadastra_outro()
        {
            // The first answer, Sim, keeps the form open for another client with its fields
            // cleared; the second, Não, returns to MainPage.
            Responder("Sim", "Não");
            Fazer("tap Cadastrar", "type TxtNome Ana", "type TxtValor 1234", "pick MyPick02 Segunda", "pick MyPick03 09:00",
                "pick MyPick Barba", "type TxtObs Cabelo curto");
            // Digits are entered as cents: 1234 shows as 12.34, and the backspace below leaves
            // 123, shown as 1.23.
            Assert.Equal("12.34", Campo<Entry>("TxtValor").Text);
            Apagar("TxtValor");
            Assert.Equal("1.23", Campo<Entry>("TxtValor").Text);
            Fazer("tap Salvar");

            Assert.Contains("ALERT ATENÇÃO!: Agendamento para cliente: \nANA\nServiço escolhido: Barba\n", saida.ToString());
            Assert.Null(Campo<Entry>("TxtNome").Text);
            Assert.Null(Campo<Picker>("MyPick").SelectedItem);
            var salvo = Assert.Single(Registros());
            // TxtFuncionario was left empty, so the stored employee is the default "  Admin ",
            // spaces included; the name is stored as typed, while the alert shows it in capitals.
            Assert.Equal(("Ana", "1.23", "Segunda", "09:00", "Barba", "  Admin ", "Cabelo curto"),
                (salvo.NomeCliente, salvo.ValorCliente, salvo.DataCliente, salvo.HoraCliente, salvo.ServicoCliente, salvo.Funcionario, salvo.Observacao));
            var data = DateTime.ParseExact(salvo.DataCadastro, "dd/MM/yyyy HH:mm", null);
            Assert.True((DateTime.Now - data).TotalMinutes < 2);

            Fazer("type TxtNome Bia", "type TxtFuncionario Rita", "type TxtValor 5", "pick MyPick02 Sexta", "pick MyPick03 10:00",
                "pick MyPick Escova", "tap Salvar");
            Assert.IsType<MainPage>(Tela.Atual);
            Assert.Equal(2, Registros().Count);
        }

        [Fact]
        public void Cadastrar_nao_salva_com_nome_ou_escolha_vazios()
        {
            Responder("OK Entendi", "OK Entendi");
            Fazer("tap Cadastrar", "type TxtNome Ana", "type TxtValor 1000", "tap Salvar");
            Assert.Contains("ALERT ATENÇÃO: Algo deu errado, verifique se tem algum campo de preenchimento vazio!", saida.ToString());

            // "type TxtNome " leaves the field empty: the remainder "TxtNome " is one character
            // longer than the name, so the typed value is Substring(8), which is "".
            Fazer("pick MyPick02 Segunda", "pick MyPick03 09:00", "pick MyPick Barba", "type TxtNome ", "tap Salvar");
            Assert.Contains("ALERT ATENÇÃO: Parece que há algo vazio, verifique!", saida.ToString());
            Assert.Empty(Registros());
        }

        [Fact]
        public void Lista_mostra_os_mais_novos_primeiro_e_busca_por_nome()
        {
            // Inserted as Ana, Bruno, Mariana, and the list shows them newest first.
            Gravar(Cliente("Ana"), Cliente("Bruno"), Cliente("Mariana"));
            Fazer("tap Lista");
            var lista = Campo<ListView>("Listaconteudo");
            Assert.Equal(new[] { "Mariana", "Bruno", "Ana" }, lista.ItemsSource.Cast<Conteudo>().Select(c => c.NomeCliente));
            Assert.Equal("3", Campo<Label>("TxtAviso").Text);

            // "AN" matches Mariana and Ana but not Bruno, so the search ignores case.
            Fazer("type Buscar AN");
            Assert.Equal(new[] { "Mariana", "Ana" }, lista.ItemsSource.Cast<Conteudo>().Select(c => c.NomeCliente));
        }

        [Fact]
        public void Lista_vazia_mostra_o_aviso_e_desliga_busca_e_Previsto()
        {
            Fazer("tap Lista");
            var tela = Tela.Mostrar();
            Assert.Contains("Parece que não tem nada agendado", tela);
            Assert.Contains("toolbar disabled: Previsto", tela);
            // The search field is hidden: Tela prints an input as "StyleId: text" only while it is
            // visible.
            Assert.DoesNotContain("Buscar:", tela);
        }

        [Fact]
        public void Abrir_mostra_o_registro_e_copia_e_compartilha()
        {
            Gravar(Cliente("Ana", "Escova", "12.34"), Cliente("Bruno", "Barba", observacao: "Navalha"));
            // The trailing 1 makes Tocar look for ABRIR in the first row of the list, which is
            // Bruno, the newest record.
            Fazer("tap Lista", "tap ABRIR 1");
            Assert.Contains("image: man.png", Tela.Mostrar());
            Assert.Equal("Navalha", Campo<Label>("TxtObs").Text);

            Fazer("back", "tap ABRIR 2");
            var tela = Tela.Mostrar();
            Assert.Contains("image: worker.png\nCliente:\nANA\n", tela);
            Assert.Contains("Valor:\nR$: 12.34\n", tela);
            // Ana's empty observation hides that section, and the summary below says "Salvo sem
            // descrição!" instead.
            Assert.DoesNotContain("OBSERVAÇÃO", tela);

            Fazer("tap Copiar", "tap Compartilhar");
            var resumo = "Nome: ANA\nData: Terça\nHora: 10:00\nServiço: Escova\nValor: R$: 12.34\nFuncionário: Rita\nObservação: Salvo sem descrição!";
            Assert.Equal(resumo, Clipboard.GetTextAsync().Result);
            Assert.Contains("TOAST Dados de: ANA\nforam copiados com sucesso!", saida.ToString());
            Assert.Contains("SHARE Stock Manager: " + resumo, saida.ToString());
        }

        [Fact]
        public void Editar_atualiza_o_mesmo_registro_e_volta_ao_menu()
        {
            Gravar(Cliente("Ana"));
            var id = Registros()[0].Id;
            // The first answer closes the empty-name alert; the second closes the success alert,
            // after which the page goes back to MainPage.
            Responder("OK Entendi", "Ok");
            Fazer("tap Lista", "tap EDITAR 1", "type TxtNome ", "tap Salvar");
            Assert.Contains("ALERT ATENÇÃO: Parece que há algo vazio, Verifique!", saida.ToString());
            Assert.Equal("Ana", Registros()[0].NomeCliente);

            Fazer("type TxtNome Bia", "type TxtValor 5000");
            Apagar("TxtValor");
            Fazer("pick MyPick Escova", "tap Salvar");
            var salvo = Assert.Single(Registros());
            // 5000 shows as 50.00, and the backspace leaves 500, stored as 5.00; the same Id shows
            // the record was updated and not inserted again.
            Assert.Equal((id, "Bia", "5.00", "Escova"), (salvo.Id, salvo.NomeCliente, salvo.ValorCliente, salvo.ServicoCliente));
            Assert.IsType<MainPage>(Tela.Atual);
            Assert.Contains("ALERT ATENÇÃO: Agendamento feito para cliente - Bia - Foi editado com sucesso! [Ok]", saida.ToString());
        }

        [Fact]
        public void Excluir_so_remove_depois_do_Sim()
        {
            Gravar(Cliente("Ana"), Cliente("Bruno"));
            // Não keeps both records; Sim confirms the second deletion.
            Responder("Não", "Sim");
            Fazer("tap Lista", "tap EXCLUIR 1");
            Assert.Equal(2, Registros().Count);

            // Row 1 is Bruno, the newest, so Ana is what remains.
            Fazer("tap EXCLUIR 1");
            Assert.Equal("Ana", Assert.Single(Registros()).NomeCliente);
            Assert.Contains("TOAST Excluído com sucesso!", saida.ToString());
            Assert.Single(Campo<ListView>("Listaconteudo").ItemsSource.Cast<Conteudo>());
        }

        [Fact]
        public void Previsto_soma_os_valores_e_copia()
        {
            Gravar(Cliente("Ana", valor: "12.34"), Cliente("Bruno", valor: "1,000.00"));
            Responder("SIM", "OK");
            Fazer("tap Lista", "tap Previsto");
            // 12.34 plus 1,000.00 is 1,012.34; the invariant culture writes the currency sign as
            // ¤, and the date uses today's day, as the page does.
            var resumo = "Valores de serviços: \n¤1,012.34\n\nTotal de clientes: \n2\n\nÚltima atualização " + DateTime.Now.ToString("dd/MM/yyyy") + " .";
            Assert.Contains("ALERT ATENÇÃO: " + resumo + "\n\nDESEJA COPIAR INFORMAÇÕES? [SIM|NÃO]", saida.ToString());
            Assert.Equal(resumo, Clipboard.GetTextAsync().Result);
            Assert.Contains("ALERT ATENÇÃO: Informações copiadas com sucesso! [OK]", saida.ToString());
        }

        [Fact]
        public void Comissao_calcula_a_porcentagem_e_copia()
        {
            Fazer("tap Comissão", "type Txt1 250", "type Txt2 10", "tap Calcular");
            var tela = Tela.Mostrar();
            // 10% of 250 is 25.
            Assert.Contains("Resultado R$: 25\n", tela);
            Assert.Contains("[LIMPAR]", tela);
            Assert.Equal("Último calculo\n250  -  10%\nResultado: R$25", Clipboard.GetTextAsync().Result);
            Assert.Contains("Último calculo\n250  -  10%\nResultado: R$25\n", tela);
            Assert.Contains("TOAST Calculo disponível na área de transferência !", saida.ToString());
        }

        [Fact]
        public void Comissao_avisa_campo_vazio_ou_valor_invalido()
        {
            Fazer("tap Comissão", "type Txt1 250", "tap Calcular");
            // With Txt2 empty, the page shows a red message and raises no alert, so nothing is
            // queued for it.
            Assert.Equal("CAMPO VAZIO, VERIFIQUE E TENTE NOVAMENTE !", Campo<Label>("TxtResultado").Text);
            Assert.Equal(Color.Red, Campo<Label>("TxtResultado").TextColor);

            Responder("OK ENTENDI");
            // "dez" is not a number, so the page raises the alert that the queued answer closes,
            // and the clear button never appears.
            Fazer("type Txt2 dez", "tap Calcular");
            Assert.Contains("ALERT ATENÇÃO: PARECE QUE TEM ALGO DE ERRADO, VERIFIQUE ! [OK ENTENDI]", saida.ToString());
            Assert.DoesNotContain("[LIMPAR]", Tela.Mostrar());
        }

        [Fact]
        public void Dicas_abre_o_blog_e_o_video_com_internet()
        {
            // NetworkAccess is static and settable, so each test that depends on it sets its own
            // value before opening the page.
            Connectivity.NetworkAccess = NetworkAccess.Internet;
            Fazer("tap Dicas");
            var tela = Tela.Mostrar();
            Assert.Contains("toolbar: Youtube, Recarregar página\ntoolbar disabled: Blog, Retornar\n", tela);
            Assert.Contains("web: https://salao.me/blog/gestao-do-salao-de-beleza/", tela);

            Fazer("tap Youtube");
            tela = Tela.Mostrar();
            // Tapping Youtube swaps which toolbar items are enabled and loads the video in the web
            // view.
            Assert.Contains("toolbar: Blog, Retornar, Recarregar página\ntoolbar disabled: Youtube\n", tela);
            Assert.Contains("web: https://www.youtube.com/watch?v=QGKBcF8NUXA", tela);
        }

        [Fact]
        public void Dicas_sem_internet_avisa_e_desliga_o_menu()
        {
            Connectivity.NetworkAccess = NetworkAccess.None;
            Fazer("tap Dicas");
            var tela = Tela.Mostrar();
            // With no network every toolbar item is disabled and no web view is shown; only the
            // refresh button remains.
            Assert.Contains("toolbar disabled: Blog, Youtube, Retornar, Recarregar página\nSem internet\n", tela);
            Assert.Contains("[Atualizar página]", tela);
            Assert.DoesNotContain("web:", tela);
        }

        [Fact]
        public void Sobre_mostra_a_versao_e_abre_a_loja()
        {
            Fazer("tap Sobre");
            // The page shows whatever AppInfo.Version reports for the entry assembly under this
            // runner.
            Assert.Contains("Versão da aplicação -  " + AppInfo.Version, Tela.Mostrar());

            Fazer("tap Mais app");
            Assert.Contains("Baixe também:\n E - Notes é um bloco de notas", Tela.Mostrar());
            Fazer("tap E-Notes");
            // The link leaves the app through OpenUriAction, which writes an OPEN line.
            Assert.Contains("OPEN https://play.google.com/store/apps/details?id=com.example.enotes", saida.ToString());
        }
    }
}
