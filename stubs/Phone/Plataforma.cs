// The app's platform classes, which the Android head would hold: the database path in the app's
// data folder, and the toast, written out as a "TOAST ..." line.
using Admin.Dados;
using System;
using System.IO;
using Xamarin.Forms;

[assembly: Dependency(typeof(Phone.Caminho))]
[assembly: Dependency(typeof(Phone.Mensagem))]

namespace Phone
{
    public class Caminho : ICaminho
    {
        public string ObterCaminho(string NomeArquivoBanco) => Path.Combine(Telefone.Pasta, NomeArquivoBanco);
    }

    public class Mensagem : IMessage
    {
        public void Longtime(string message) => Console.WriteLine("TOAST " + message);

        public void Shorttime(string message) => Console.WriteLine("TOAST " + message);
    }
}
