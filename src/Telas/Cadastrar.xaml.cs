/*
 * Collects a client booking from a form, formats the value entry as money while it is typed, and
 * saves the booking through Database. Saving checks the name, value, employee and three pickers,
 * builds a Conteudo with the current time as its registration stamp, adds it, upper-cases the name
 * and then asks whether to register another. Answering yes clears the form for reuse; answering no
 * replaces the app's main page. The value handler rewrites the entry's text, so it runs again on
 * its own output.
 */
using Admin.Dados;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Text.RegularExpressions;

namespace Admin.Telas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Cadastrar : ContentPage
    {
        /// <summary>
        /// Last amount parsed from the value entry, digits divided by 100; saving stores the
        /// entry's text, not this field.
        /// </summary>
        private decimal valor;
        public Cadastrar()
        {
            InitializeComponent();
            CarregarDados();
            
        }

        private void CarregarDados()
        {
            // Runs in the constructor and again after each save.
            TxtNome.Text = TxtNome.Text.ToUpper();
        }

        private async void Pergunta()
        {
            // DisplayAlert returns true for "Sim", which keeps this page and clears it.
            if (await this.DisplayAlert("ATENÇÃO!", "Agendamento para cliente: " + "\n" + TxtNome.Text + "\n" + "Serviço escolhido: " + MyPick.SelectedItem + "\n" + "foi salvo com sucesso! Deseja cadastrar outro?", "Sim", "Não"))
            {

                LimparTxt();
            }
            else
            {
                // Replaces the whole root with a new NavigationPage, so this page is not kept on
                // any stack.
                Application.Current.MainPage = new NavigationPage(new MainPage());

            }
        }

        private void Salvar_Clicked(object sender, EventArgs e)
        {
            // Captured at click time and stored as text in DataCadastro.
            string data = DateTime.Now.ToString("dd/MM/yyyy HH:mm");

            try
            {
                // Using | rather than || evaluates every operand; an unselected picker has a null
                // SelectedItem, so its ToString call throws and the catch alert shows instead of
                // the one below.
                if (string.IsNullOrEmpty(TxtNome.Text)
                | string.IsNullOrEmpty(TxtValor.Text)
                | string.IsNullOrEmpty(MyPick02.SelectedItem.ToString())
                | string.IsNullOrEmpty(TxtFuncionario.Text)
                | string.IsNullOrEmpty(MyPick.SelectedItem.ToString())
                | string.IsNullOrEmpty(MyPick03.SelectedItem.ToString()))
                {
                    this.DisplayAlert("ATENÇÃO", "Parece que há algo vazio, verifique!", "OK Entendi");


                }
                else
                {
                    var conteudo = new Conteudo
                    {
                        NomeCliente = TxtNome.Text,
                        HoraCliente = MyPick03.SelectedItem.ToString(),
                        ServicoCliente = MyPick.SelectedItem.ToString(),
                        ValorCliente = TxtValor.Text,
                        DataCliente = MyPick02.SelectedItem.ToString(),
                        DataCadastro = data,
                        Funcionario = TxtFuncionario.Text,
                        Observacao = TxtObs.Text

                    };
                    Database db = new Database();
                    db.Adicionar(conteudo);

                    // Upper-casing before Pergunta makes the confirmation show the upper-cased
                    // name, while the saved record keeps the text as typed.
                    CarregarDados();
                    // Pergunta is async void and not awaited, so this handler returns before the
                    // user answers.
                    Pergunta();

                }

            }
            catch (Exception)
            {
                this.DisplayAlert("ATENÇÃO", "Algo deu errado, verifique se tem algum campo de preenchimento vazio!", "OK Entendi");

            }
        }

        void LimparTxt()
        {
            TxtNome.Text = null;
            TxtValor.Text = null;
            MyPick.SelectedItem = null;
            MyPick02.SelectedItem = null;
            MyPick03.SelectedItem = null;
            TxtFuncionario.Text = null;
            TxtObs.Text = null;

        }

        private void Limpar_Clicked(object sender, EventArgs e)
        {

            LimparTxt();

        }

        string txt = "";

        private void TxtValor_TextChanged(object sender, TextChangedEventArgs e)
        {
            Entry entry = (Entry)sender;

            if (String.IsNullOrWhiteSpace(TxtValor.Text))
            {
                return;
            }

            try
            {
                // Parses with the current culture; text that does not parse throws to the outer
                // catch and stays as typed.
                double num = Convert.ToDouble(TxtValor.Text);

                // A value that parses to zero, such as "0,00", is rebuilt from its digits alone:
                // "000" has only three digits, so no comma is added.
                if (num == 0)
                {

                    string newText = e.NewTextValue;
                    string oldText = e.OldTextValue;

                    if (newText != oldText)
                    {

                        var string_limpa = Regex.Replace(e.NewTextValue, "[^0-9]", string.Empty);

                        if (string_limpa.Length > 6)
                        {
                            // More than six digits are cut to five, then the comma goes after the
                            // third, e.g. "1234567" becomes "123,45".
                            string_limpa = string_limpa.Remove(5);
                        }

                        if (string_limpa.Length > 3)//COLOCAR A VIRGULA
                        {
                            string_limpa = string_limpa.Insert(3, ",");

                        }

                        // Assigning Text raises TextChanged again, so it is set only when it
                        // differs.
                        if (entry.Text != string_limpa)
                        {
                            entry.Text = string_limpa;

                        }

                    }


                }
                else
                {
                    try
                    {
                        // Removing both separators leaves the typed digits, read as cents.
                        txt = entry.Text.Replace(",", "").Replace(".", "");

                        if (txt.Equals(""))
                        {
                            entry.Text = "";
                        }


                        if (txt.Length > 5)
                        {
                            // More than five digits are cut to five, so a sixth digit is refused.
                            txt = txt.Remove(5);

                        }
                        // Drops three leading zeros.
                        if (txt.Length > 5 && txt.Substring(0, 3) == "000")
                        {
                            txt = txt.Substring(3, (txt.Length - 3));
                        }

                        // Digits shift in from the right: "0,05" followed by a typed 7 gives
                        // "0057", then 57 / 100 = 0.57; the five-digit cap makes 999.99 the
                        // largest amount.
                        valor = Convert.ToDecimal(txt) / 100;
                        // N gives two decimals and group separators in the current culture; the
                        // re-entered handler strips them and parses back to the same amount.
                        entry.Text = $"{valor:N}";


                    }
                    catch (Exception)
                    {
                        string.IsNullOrEmpty(TxtValor.Text);


                    }

                }

            }
            catch
            {
                string.IsNullOrEmpty(TxtValor.Text);

            }

        }

    }

}
