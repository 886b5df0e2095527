/*
 * Computes a commission as a percentage of a service value. The constructor puts instructions in
 * Txt0. The calculate handler checks Txt1 (value) and Txt2 (percentage), keeps the parsed numbers
 * and the result in the three fields, and shows the result. It then writes a summary into Txt0,
 * copies it to the clipboard and shows a platform message. The clear handler empties the inputs
 * and the result but keeps the last summary in Txt0.
 */
using Admin.Dados;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Admin.Telas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Calcular : ContentPage
    {
        public Calcular()
        {
            InitializeComponent();
            InicarTxt();
        }
        private double Valor, Porcentagem, Comissao;
        void InicarTxt()
        {
            this.Txt0.Text = "Seus calculos de comissão !" +
                "\n\nAdicione valor do serviço feito " +
                "\ne em seguida o valor da comissão." +
                "\nSimples e fácil !";
        }
        private void Limpar_Clicked(object sender, EventArgs e)
        {
            this.Txt1.Text = null;
            this.Txt2.Text = null;
            this.TxtResultado.Text = null;
        }
        private async void BTMCalcular_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(Txt1.Text) | string.IsNullOrEmpty(Txt2.Text))
                {
                    this.TxtResultado.Text = "CAMPO VAZIO, VERIFIQUE E TENTE NOVAMENTE !";
                    this.TxtResultado.Text = TxtResultado.Text.ToUpper();
                    this.TxtResultado.TextColor = Color.Red;
                    return;
                }
                Valor = Convert.ToDouble(Txt1.Text);
                Porcentagem = Convert.ToDouble(Txt2.Text);
                // Divides before multiplying: a value of 200 and a percentage of 15 give 200 / 100
                // * 15 = 30.
                Comissao = Valor / 100 * Porcentagem;
                TxtResultado.Text = "Resultado R$: " + Comissao.ToString();
                TxtResultado.TextColor = Color.Blue;
                // The clear button is shown only after a successful calculation.
                Limpar.IsVisible = true;

                Txt0.Text = "Último calculo\n" + Txt1.Text + "  -  " + Txt2.Text + "%\nResultado: " + "R$" + Comissao.ToString();
                await Xamarin.Essentials.Clipboard.SetTextAsync(Txt0.Text = "Último calculo\n" + Txt1.Text + "  -  " + Txt2.Text + "%\nResultado: " + "R$" + Comissao.ToString());

                string s = "Calculo disponível na área de transferência !";

                DependencyService.Get<IMessage>().Longtime(s);
            }
            catch (Exception)
            {
               await DisplayAlert("ATENÇÃO", "PARECE QUE TEM ALGO DE ERRADO, VERIFIQUE !", "OK ENTENDI");
            }

        }
    }
}
