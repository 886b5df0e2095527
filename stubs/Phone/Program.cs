// Starts the app on the phone stand-in and lets a user drive it from standard input, a command a
// line (see Tela.Executar); after each one the page shown is printed.
using Phone;
using System;

Telefone.Resposta = Ler;
Telefone.Iniciar(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile));
Console.Write(Tela.Mostrar());
string comando;
while ((comando = Ler()) != null && comando != "quit")
{
    if (!Tela.Executar(comando))
    {
        Console.WriteLine("? nothing on this page for: " + comando);
    }
    Console.Write(Tela.Mostrar());
}

// A piped session is echoed, so that its output reads with the commands and answers in place.
static string Ler()
{
    var linha = Console.ReadLine();
    if (linha != null && Console.IsInputRedirected)
    {
        Console.WriteLine("> " + linha);
    }
    return linha;
}
