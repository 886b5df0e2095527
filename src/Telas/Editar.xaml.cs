/*
 * Edits an existing Conteudo scheduling record on a Xamarin.Forms page. The constructor copies the
 * record's fields into the entries and pickers, then upper-cases the name. Salvar_Clicked checks
 * the required fields, writes each field back into the same Conteudo object, stamps the save time,
 * calls Database.Update and resets the app to a new MainPage. TxtValor_TextChanged reformats the
 * value entry as an amount with two decimals whenever its text changes, and Limpar_Clicked empties
 * most inputs.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Admin.Dados;

namespace Admin.Telas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Editar : ContentPage
    {
        /// <summary>
        /// The value handler stores the last amount it parsed here, in whole currency units, so the
        /// digits 12345 give 123.45.
        /// </summary>
        decimal valor;
        private Conteudo conteudo { get; set; }

        /// <summary>
        /// The value handler works on this copy of the value entry's text, with commas and dots
        /// removed.
        /// </summary>
        string txt = "";

        public Editar(Conteudo conteudo)
        {
            InitializeComponent();

            this.conteudo = conteudo;
           
            TxtNome.Text = conteudo.NomeCliente;
            MyPick02.SelectedItem = conteudo.DataCliente;
            MyPick03.SelectedItem = conteudo.HoraCliente;
            TxtValor.Text = conteudo.ValorCliente;
            MyPick.SelectedItem = conteudo.ServicoCliente;
            TxtData.Text = conteudo.DataCadastro;
            TxtObs.Text = conteudo.Observacao;
            TxtFuncionario.Text = conteudo.Funcionario;



            CarregarDados();
        }
        void CarregarDados()
        {



            // The name is shown upper-cased, and Salvar_Clicked stores TxtNome.Text as shown, so
            // saving writes the upper-case form.
            TxtNome.Text = TxtNome.Text.ToUpper();
        }


        private void Salvar_Clicked(object sender, EventArgs e)
        {
            // The registration date is overwritten with the moment of saving, as day/month/year
            // and a 24-hour time.
            string DataCadastro = DateTime.Now.ToString("dd/MM/yyyy HH:mm");

            try
            {
                // The single | evaluates every operand, so a null picker selection throws on
                // ToString, and the catch below shows its own alert instead of this one.
                if (string.IsNullOrEmpty(TxtNome.Text) | 
                    string.IsNullOrEmpty(TxtValor.Text)  | 
                    string.IsNullOrEmpty(MyPick02.SelectedItem.ToString()) | 
                    string.IsNullOrEmpty(MyPick.SelectedItem.ToString())  | 
                    string.IsNullOrEmpty(MyPick03.SelectedItem.ToString())) 
                {
                    DisplayAlert("ATENÇÃO", "Parece que há algo vazio, Verifique!", "OK Entendi");
                }


                else
                {
                    // The same object passed to the constructor is changed in place before it is
                    // saved.
                    conteudo.NomeCliente = TxtNome.Text;
                    conteudo.ServicoCliente = MyPick.SelectedItem.ToString();
                    conteudo.DataCliente = MyPick02.SelectedItem.ToString();
                    conteudo.ValorCliente = TxtValor.Text;
                    conteudo.HoraCliente = MyPick03.SelectedItem.ToString();
                    conteudo.DataCadastro = DataCadastro;
                    conteudo.Funcionario = TxtFuncionario.Text;
                    conteudo.Observacao = TxtObs.Text;

                    Database db = new Database();
                    db.Update(conteudo);

                    // Replacing MainPage with a fresh NavigationPage discards the current
                    // navigation stack, including this page.
                    Application.Current.MainPage = new NavigationPage(new MainPage());

                    DisplayAlert("ATENÇÃO", "Agendamento feito para cliente - " + TxtNome.Text + " - Foi editado com sucesso!", "Ok");


                }
            }
            catch (Exception)
            {
                DisplayAlert("ATENÇÃO", "Algo deu  errado, verifique se tem algum campo de preenchimento vazio!", "OK Entendi");
            }

        }
        /// <summary>
        /// TxtObs and TxtData are not cleared, so the observation and the registration date survive
        /// Limpar.
        /// </summary>
        void LimparTxt()
        {
            TxtNome.Text = null;

            TxtValor.Text = null;

            MyPick.SelectedItem = null;

            MyPick02.SelectedItem = null;

            MyPick03.SelectedItem = null;

            TxtFuncionario.Text = null;
        }
        private void Limpar_Clicked(object sender, EventArgs e)
        {
            LimparTxt();
        }

        private void TxtValor_TextChanged(object sender, TextChangedEventArgs e)
        {

            var entry = (Entry)sender;

            if (!string.IsNullOrWhiteSpace(TxtValor.Text))
            {


                try
                {
                    // A value that reads as zero, such as 0, takes the raw digit mask below, and
                    // any other number is reformatted as cents.
                    double numero = Convert.ToDouble(TxtValor.Text);

                    if (numero == 0)
                    {
                        if (e.NewTextValue != e.OldTextValue)
                        {
                            // Only digits are kept. More than six digits are cut to five, and past
                            // three digits a comma goes after the third, so 0000 becomes 000,0.
                            string string_limpa = Regex.Replace(e.NewTextValue, "[^0-9]", "");

                            if (string_limpa.Length > 6)
                            {
                                string_limpa = string_limpa.Remove(5);
                            }

                            if (string_limpa.Length > 3)
                            {
                                string_limpa = string_limpa.Insert(3, ",");
                            }

                            // Assigning Text raises this handler again, so the text is only
                            // written when it differs.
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
                            // For example, typing 4 after 1,23 gives 1234 here.
                            txt = entry.Text.Replace(",", "").Replace(".", "");

                            if (txt.Equals(""))
                            {
                                entry.Text = "";
                            }

                            if(txt.Length > 5)
                            {
                                // More than five digits are cut to five, so a sixth digit is
                                // refused.
                                txt = txt.Remove(5);
                            }

                            if (txt.Length > 5 && txt.Substring(0, 3) == "000")
                            {
                                txt = txt.Substring(3, txt.Length - 3);
                            }

                            // Dividing by 100 turns the digits into cents, so 1234 becomes 12.34,
                            // which {0:N} prints with two decimals and the current culture's
                            // separators.
                            valor = Convert.ToDecimal(txt) / 100;

                            entry.Text = String.Format("{0:N}", valor);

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
}
