// The phone's screen as text, and the user's taps, keystrokes and choices as commands, for the
// phone stand-in (see Telefone).
using Lottie.Forms;
using MarcTron.Plugin.Controls;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xamarin.Forms;

namespace Phone
{
    public static class Tela
    {
        public static ContentPage Atual => (ContentPage)((NavigationPage)Application.Current.MainPage).CurrentPage;

        /// <summary>The page now shown: title, toolbar, then each visible view, a line each.</summary>
        public static string Mostrar()
        {
            var pagina = Atual;
            var texto = new StringBuilder($"== {pagina.Title} ==\n");
            var ativos = pagina.ToolbarItems.Where(i => i.IsEnabled).Select(i => i.Text).ToList();
            var inativos = pagina.ToolbarItems.Where(i => !i.IsEnabled).Select(i => i.Text).ToList();
            if (ativos.Any())
            {
                texto.AppendLine("toolbar: " + string.Join(", ", ativos));
            }
            if (inativos.Any())
            {
                texto.AppendLine("toolbar disabled: " + string.Join(", ", inativos));
            }
            Escrever(pagina, texto, "");
            return texto.ToString();
        }

        static void Escrever(Element raiz, StringBuilder texto, string recuo)
        {
            foreach (var elemento in Visiveis(raiz))
            {
                var linha = Linha(elemento);
                if (!string.IsNullOrEmpty(linha))
                {
                    texto.AppendLine(recuo + linha);
                }
                if (elemento is ListView lista)
                {
                    for (int i = 0; i < lista.TemplatedItems.Count; i++)
                    {
                        texto.AppendLine($"{recuo}{i + 1}.");
                        Escrever(((ViewCell)lista.TemplatedItems[i]).View, texto, recuo + "    ");
                    }
                }
            }
        }

        static string Linha(Element elemento)
        {
            switch (elemento)
            {
                case Label label:
                    return label.FormattedText == null ? label.Text : string.Concat(label.FormattedText.Spans.Select(s => s.Text));
                case InputView campo:
                    return $"{campo.StyleId}: {campo.Text}";
                case Picker picker:
                    return $"{picker.StyleId}: {picker.SelectedItem} ({string.Join(", ", picker.Items)})";
                case Button botao:
                    return $"[{botao.Text}]";
                case Image imagem:
                    return $"image: {(imagem.Source as FileImageSource)?.File}";
                case WebView web:
                    return $"web: {(web.Source as UrlWebViewSource)?.Url}";
                case MTAdView anuncio:
                    return $"ad banner: {anuncio.AdsId}";
                case AnimationView animacao:
                    return $"animation: {animacao.Animation} (Loop {animacao.Loop}, AutoPlay {animacao.AutoPlay})";
                default:
                    return null;
            }
        }

        /// <summary>The element and its visible descendants, in order; a list's rows are not among them.</summary>
        static IEnumerable<Element> Visiveis(Element elemento)
        {
            if (elemento is VisualElement visual && !visual.IsVisible)
            {
                yield break;
            }
            yield return elemento;
            if (elemento is ListView)
            {
                yield break;
            }
            foreach (var filho in ((IElementController)elemento).LogicalChildren.ToList())
            {
                foreach (var descendente in Visiveis(filho))
                {
                    yield return descendente;
                }
            }
        }

        /// <summary>
        /// Runs one command: tap TEXT [ROW], type NAME TEXT, pick NAME ITEM or back. False when
        /// there is nothing on the page to do it with.
        /// </summary>
        public static bool Executar(string comando)
        {
            var pagina = Atual;
            var partes = comando.Split(' ', 2);
            var resto = partes.Length > 1 ? partes[1] : "";
            var nome = resto.Split(' ', 2)[0];
            var valor = resto.Length > nome.Length ? resto.Substring(nome.Length + 1) : "";
            switch (partes[0])
            {
                case "tap":
                    return Tocar(pagina, resto);
                case "type":
                    var campo = pagina.FindByName<InputView>(nome);
                    if (campo == null)
                    {
                        return false;
                    }
                    campo.Text = "";
                    // Text grows one character at a time, so a TextChanged handler on the field
                    // runs once per keystroke, as when a person types on the phone, rather than
                    // once for the whole value.
                    foreach (var tecla in valor)
                    {
                        campo.Text += tecla;
                    }
                    return true;
                case "pick":
                    var picker = pagina.FindByName<Picker>(nome);
                    if (picker == null || !picker.Items.Contains(valor))
                    {
                        return false;
                    }
                    picker.SelectedItem = valor;
                    return true;
                case "back":
                    // False when only the root page is on the navigation stack, which the command
                    // loop then reports as nothing to do.
                    return Application.Current.MainPage.SendBackButtonPressed();
                default:
                    return false;
            }
        }

        static bool Tocar(ContentPage pagina, string texto)
        {
            var palavras = texto.Split(' ');
            IEnumerable<Element> elementos = Visiveis(pagina);
            if (palavras.Length > 1 && int.TryParse(palavras.Last(), out var linha))
            {
                texto = string.Join(" ", palavras.Take(palavras.Length - 1));
                var lista = elementos.OfType<ListView>().FirstOrDefault();
                if (lista == null || linha < 1 || linha > lista.TemplatedItems.Count)
                {
                    return false;
                }
                elementos = Visiveis(((ViewCell)lista.TemplatedItems[linha - 1]).View);
            }
            else
            {
                var item = pagina.ToolbarItems.FirstOrDefault(i => i.Text == texto && i.IsEnabled);
                if (item != null)
                {
                    ((IMenuItemController)item).Activate();
                    return true;
                }
            }
            foreach (var elemento in elementos.ToList())
            {
                if (elemento is Button botao && botao.Text == texto && botao.IsEnabled)
                {
                    ((IButtonController)botao).SendClicked();
                    return true;
                }
                if (elemento is Label label && label.Text == texto && label.GestureRecognizers.FirstOrDefault() is TapGestureRecognizer toque)
                {
                    toque.SendTapped(label);
                    return true;
                }
            }
            return false;
        }
    }
}
