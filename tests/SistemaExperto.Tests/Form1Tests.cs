/*
 * Tests play the game form by feeding number keys through a subclass and reading its labels back,
 * then check the rule memory directly. Each test builds its own form, so every count starts fresh.
 */
using System;
using System.Windows.Forms;
using SistemaExperto;
using Xunit;

namespace SistemaExperto.Tests
{
	// The form as Main builds it; keys reach Form1_KeyDown through OnKeyDown.
	class Juego : Form1
	{
		/// <summary>
		/// Jugada 1 becomes Keys.D1, the key that plays Piedra.
		/// </summary>
		public void Tecla(int jugada)
		{
			OnKeyDown(new KeyEventArgs(Keys.D0 + jugada));
		}

		public string Texto(string etiqueta)
		{
			return Controls[etiqueta].Text;
		}

		public int Cuenta(string etiqueta)
		{
			string texto = Texto(etiqueta);
			// With no colon IndexOf gives -1, so the whole text is kept; "Jugadas:1" yields "1".
			string n = texto.Substring(texto.IndexOf(':') + 1);
			// An empty count reads as 0 instead of making int.Parse throw.
			return n == "" ? 0 : int.Parse(n);
		}
	}

	// One class, so the tests that build forms never run in parallel.
	public class Form1Tests
	{
		[Fact]
		public void UnaRondaCuentaMuestraYPuntua()
		{
			using (Juego juego = new Juego())
			{
				juego.Tecla(1);
				Assert.Equal("Jugadas:1", juego.Texto("lblJugadas"));
				Assert.Equal("Jugador:Piedra", juego.Texto("lblJugador"));
				string computadora = juego.Texto("lblComputadora");
				Assert.Contains(computadora, new[] { "Computadora:Piedra", "Computadora:Papel", "Computadora:Tijeras" });
				// Papel beats Piedra, so lblAciertos counts computer wins and lblAciertosJ counts
				// player wins.
				Assert.Equal(computadora == "Computadora:Papel" ? 1 : 0, juego.Cuenta("lblAciertos"));
				Assert.Equal(computadora == "Computadora:Tijeras" ? 1 : 0, juego.Cuenta("lblAciertosJ"));
				// Any other key is no play.
				juego.Tecla(0);
				Assert.Equal("Jugadas:1", juego.Texto("lblJugadas"));
			}
		}

		[Fact]
		public void EnLaSegundaRondaLaComputadoraJuega()
		{
			using (Juego juego = new Juego())
			{
				juego.Tecla(1);
				// Blanking the label proves the second round wrote it again.
				juego.Controls["lblComputadora"].Text = "";
				juego.Tecla(1);
				Assert.StartsWith("Computadora:", juego.Texto("lblComputadora"));
			}
		}

		[Fact]
		public void ElSistemaExpertoAprendeUnCiclo()
		{
			using (Juego juego = new Juego())
			{
				// Eight cycles of 1, 2, 3, which is 24 rounds in all.
				for (int i = 0; i < 24; i++)
					juego.Tecla(i % 3 + 1);
				// Past the two random rounds, the rules lose one round and tie two while they learn.
				Assert.True(juego.Cuenta("lblAciertos") >= 19, juego.Texto("lblAciertos"));
				Assert.True(juego.Cuenta("lblAciertosJ") <= 3, juego.Texto("lblAciertosJ"));
			}
		}

		[Fact]
		public void AzarGanaCercaDeUnTercio()
		{
			Random jugador = new Random(7);
			using (Juego juego = new Juego())
			{
				// The seed fixes the 300 plays; a third of them is 100, inside the allowed 60 to
				// 140.
				for (int i = 0; i < 300; i++)
					juego.Tecla(jugador.Next(1, 4));
				int azar = juego.Cuenta("lblAzar");
				Assert.InRange(azar, 60, 140);
			}
		}

		[Fact]
		public void ArchivoSalirCierraLaVentana()
		{
			Juego juego = new Juego();
			juego.Show();
			// The first item of the form's first menu must close and dispose the shown form.
			juego.Menu.MenuItems[0].MenuItems[0].PerformClick();
			Assert.True(juego.IsDisposed);
		}

		[Fact]
		public void LasReglasAprendenPorParDeJugadas()
		{
			MemoriaReglas reglas = new MemoriaReglas(27);
			reglas.IntroduceReglas();
			// Consequents are kept per pair of plays: a failure moves pair (1,2) from 1 to 2, a
			// success keeps 2, and pair (2,3) still gives 1.
			reglas.VerificaReglas(1, 2);
			Assert.Equal(1, reglas.ObtieneConsecuente());
			reglas.Exito(false);
			Assert.Equal(2, reglas.ObtieneConsecuente());
			reglas.Exito(true);
			Assert.Equal(2, reglas.ObtieneConsecuente());
			reglas.VerificaReglas(2, 3);
			Assert.Equal(1, reglas.ObtieneConsecuente());
		}
	}
}
