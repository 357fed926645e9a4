/*
 * Runs a rock-paper-scissors game in a Windows Forms window, where keys 1, 2 and 3 pick rock,
 * paper or scissors. Each key press shifts the player's move history in MemoriaTrabajo. From the
 * third play on, MemoriaReglas picks the computer's move from 27 weighted rules keyed on the
 * player's two previous moves. The chosen rule's weight then rises when the computer wins and
 * falls otherwise, so the table learns the player's habits. A separate random move is scored
 * against the player as a baseline.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SistemaExperto
{
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mnuSalir;
		private System.Windows.Forms.Label lblJugadas;
		private System.Windows.Forms.Label lblAciertosJ;
		private System.Windows.Forms.Label lblAciertos;
		private System.Windows.Forms.Label lblAzar;
		private System.Windows.Forms.Label lblComputadora;
		private System.Windows.Forms.Label lblJugador;
		private System.ComponentModel.Container components = null;

        MemoriaTrabajo memoria = new MemoriaTrabajo();
        /// <summary>
        /// Rules are filled in by IntroduceReglas in the constructor. There is one rule for each
        /// combination of move two plays back, previous move and computer reply, giving 3×3×3.
        /// </summary>
        MemoriaReglas reglas = new MemoriaReglas(27);

        int jugadas = 0;
        int aciertos = 0;
        /// <summary>
        /// Counts only the rounds where an independent random pick beats the player; ties and
        /// losses of that pick are not tracked.
        /// </summary>
        int aciertosr = 0;	 //aciertos para el jugador real
        int aciertosj = 0;
		
		public Form1()
		{
			InitializeComponent();
			reglas.IntroduceReglas();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuSalir = new System.Windows.Forms.MenuItem();
			this.lblJugadas = new System.Windows.Forms.Label();
			this.lblAciertosJ = new System.Windows.Forms.Label();
			this.lblAciertos = new System.Windows.Forms.Label();
			this.lblAzar = new System.Windows.Forms.Label();
			this.lblComputadora = new System.Windows.Forms.Label();
			this.lblJugador = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuSalir});
			this.menuItem1.Text = "Archivo";
			// 
			// mnuSalir
			// 
			this.mnuSalir.Index = 0;
			this.mnuSalir.Text = "Salir";
			this.mnuSalir.Click += new System.EventHandler(this.mnuSalir_Click);
			// 
			// lblJugadas
			// 
			this.lblJugadas.Location = new System.Drawing.Point(8, 8);
			this.lblJugadas.Name = "lblJugadas";
			this.lblJugadas.TabIndex = 0;
			this.lblJugadas.Text = "Jugadas:";
			// 
			// lblAciertosJ
			// 
			this.lblAciertosJ.Location = new System.Drawing.Point(8, 32);
			this.lblAciertosJ.Name = "lblAciertosJ";
			this.lblAciertosJ.TabIndex = 1;
			this.lblAciertosJ.Text = "Jugador:";
			// 
			// lblAciertos
			// 
			this.lblAciertos.Location = new System.Drawing.Point(8, 56);
			this.lblAciertos.Name = "lblAciertos";
			this.lblAciertos.Size = new System.Drawing.Size(128, 23);
			this.lblAciertos.TabIndex = 2;
			this.lblAciertos.Text = "Computadora:";
			// 
			// lblAzar
			// 
			this.lblAzar.Location = new System.Drawing.Point(8, 80);
			this.lblAzar.Name = "lblAzar";
			this.lblAzar.TabIndex = 3;
			this.lblAzar.Text = "Azar:";
			// 
			// lblComputadora
			// 
			this.lblComputadora.Location = new System.Drawing.Point(144, 8);
			this.lblComputadora.Name = "lblComputadora";
			this.lblComputadora.Size = new System.Drawing.Size(136, 23);
			this.lblComputadora.TabIndex = 4;
			this.lblComputadora.Text = "Computadora:";
			// 
			// lblJugador
			// 
			this.lblJugador.Location = new System.Drawing.Point(144, 32);
			this.lblJugador.Name = "lblJugador";
			this.lblJugador.Size = new System.Drawing.Size(128, 23);
			this.lblJugador.TabIndex = 5;
			this.lblJugador.Text = "Jugador:";
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 271);
			this.Controls.Add(this.lblJugador);
			this.Controls.Add(this.lblComputadora);
			this.Controls.Add(this.lblAzar);
			this.Controls.Add(this.lblAciertos);
			this.Controls.Add(this.lblAciertosJ);
			this.Controls.Add(this.lblJugadas);
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Sistema Experto";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		private void mnuSalir_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void Form1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			//solo las teclas 1, 2 ó 3 son jugadas
			if(e.KeyCode != Keys.D1 && e.KeyCode != Keys.D2 && e.KeyCode != Keys.D3)
				return;

			// A new Random is created on every play and seeded from the clock, so presses
			// that come very close together can draw the same values.
			Random azar = new Random();
			int prediccion = 0;

			jugadas++;
			lblJugadas.Text = "Jugadas:"+jugadas.ToString();

			// History shifts before the new key is stored. For presses 1, 2, 3, the third press
			// leaves jAAnterior=1 and jAnterior=2, while jActual becomes 3.
			memoria.jAAnterior = memoria.jAnterior;
			memoria.jAnterior = memoria.jActual;
			
			//teclas 1, 2 ó 3
			if(e.KeyCode == Keys.D1)
				memoria.jActual = 1;
			if(e.KeyCode == Keys.D2)
				memoria.jActual = 2;
			if(e.KeyCode == Keys.D3)
				memoria.jActual = 3;

			
			// During the first two plays the history still holds the initial zeros, which no rule
			// matches, so the move is random; Next(1,4) yields 1 to 3.
			if(jugadas < 3)
			{
				prediccion = azar.Next(1,4);
			}
			if(jugadas > 2)
			{
				// Rules match only the two earlier moves, so the prediction never depends on the
				// key just pressed.
				reglas.VerificaReglas(memoria.jAAnterior, memoria.jAnterior);
				prediccion = reglas.ObtieneConsecuente();
			}
			

			//mostrar lo que escogió el jugador
			if(memoria.jActual == 1)
				lblJugador.Text = "Jugador:Piedra"; 
			if(memoria.jActual == 2)
				lblJugador.Text = "Jugador:Papel";
			if(memoria.jActual == 3)
				lblJugador.Text = "Jugador:Tijeras";
		
			//mostrar lo que escogio la maquina
			if(prediccion == 1)
				lblComputadora.Text = "Computadora:Piedra";
			if(prediccion == 2)
				lblComputadora.Text = "Computadora:Papel";
			if(prediccion == 3)
				lblComputadora.Text = "Computadora:Tijeras";

			//calculo del jugador pseudoExperto
			if(memoria.jActual == 1 && prediccion == 2)
			{
				aciertos++;
				lblAciertos.Text = "Computadora:"+aciertos.ToString();	
				reglas.Exito(true);
			}
			if(memoria.jActual == 1 && prediccion == 3)
			{
				aciertosj++;
				lblAciertosJ.Text = "Jugador:"+aciertosj.ToString();
				reglas.Exito(false);
			}
			if(memoria.jActual == 1 && prediccion == 1)
			{
				reglas.Exito(false);
			}
			if(memoria.jActual == 2 && prediccion == 1)
			{
				aciertosj++;
				lblAciertosJ.Text = "Jugador:"+aciertosj.ToString();
				reglas.Exito(false);
			}
			if(memoria.jActual == 2 && prediccion == 3)
			{
				aciertos++;
				lblAciertos.Text = "Computadora:"+aciertos.ToString();
				reglas.Exito(true);
			}
			if(memoria.jActual == 2 && prediccion == 2)
			{
				reglas.Exito(false);
			}
			if(memoria.jActual == 3 && prediccion == 1)
			{
				aciertos++;
				lblAciertos.Text = "Computadora:"+aciertos.ToString();
				reglas.Exito(true);
			}
			if(memoria.jActual == 3 && prediccion == 2)
			{
				aciertosj++;
				lblAciertosJ.Text = "Jugador:"+aciertosj.ToString();
				reglas.Exito(false);
			}
			if(memoria.jActual == 3 && prediccion == 3)
			{
				reglas.Exito(false);
			}
		
			//calulo del jugador real que escoge en forma aleatoria
			
			int real = azar.Next(1,4);
			if(memoria.jActual == 1 && real == 2)
			{
				aciertosr++;
				lblAzar.Text = "Azar:"+aciertosr.ToString();
			}
			if(memoria.jActual == 2 && real == 3)
			{
				aciertosr++;
				lblAzar.Text = "Azar:"+aciertosr.ToString();
			}
			if(memoria.jActual == 3 && real == 1)
			{
				aciertosr++;
				lblAzar.Text = "Azar:"+aciertosr.ToString();
			}
			
		}
	}


	
	public class MemoriaTrabajo
	{
		
		public int jAAnterior;
		public int jAnterior;
		public int jActual;
		public int Prediccion;

		public MemoriaTrabajo()
		{
			jAAnterior = 0;
			jAnterior = 0;
			jActual = 0;
			Prediccion = 0;
		}
	}

	/// <summary>
	/// One rule holds two antecedent moves, a consequent move, a weight, and Cumple, which is set
	/// by the last VerificaRegla call.
	/// </summary>
	public class Reglas
	{
		private int Antecedente1;
		private int Antecedente2;
		public int Consecuente;
		public int Peso;
		public bool Cumple;

		public Reglas()
		{
			Antecedente1 = 0;
			Antecedente2 = 0;
			Consecuente = 0;
			Peso = 0;
			Cumple = false;
		}

		public void ColocaRegla(int a1, int a2, int c)
		{
			Antecedente1 = a1;
			Antecedente2 = a2;
			Consecuente = c;
		}

		public void VerificaRegla(int a1, int a2)
		{
			if(Antecedente1 == a1 && Antecedente2 == a2)
				Cumple = true;
			else
				Cumple = false;
		}

		/// <summary>
		/// The weight has no bound and can go negative after repeated failures.
		/// </summary>
		public void ReglaExitosa(bool exito)
		{
			if(exito)
				Peso++;
			else
				Peso--;
		}
	}
	
	public class MemoriaReglas
	{
		private int CantidadReglas;
		private Reglas[] ArregloReglas;	//arreglo de reglas
		//Variables de trabajo
		private int IndiceRegla;		//la regla que se cree escoger
		private bool Escogida;			//si ObtieneConsecuente ya escogió una regla
			
		public MemoriaReglas(int cantidad)
		{
			CantidadReglas = cantidad;
			ArregloReglas = new Reglas[CantidadReglas];
			for(int i = 0; i < CantidadReglas; i++)
			{
				ArregloReglas[i] = new Reglas();
			}
		}

		/// <summary>
		/// Fills slots in i, j, k order, so a rule sits at (i-1)*9+(j-1)*3+(k-1). For example,
		/// (2,3,1) lands at 9+6+0=15. The array needs at least 27 slots.
		/// </summary>
		public void IntroduceReglas()
		{
			int indice = 0;

			for(int i = 1; i < 4; i++)
			{
				for(int j = 1; j < 4; j++)
				{
					for(int k = 1; k < 4; k++)
					{
						ArregloReglas[indice].ColocaRegla(i,j,k);
						indice ++;
					}
				}
			}
		}

		/// <summary>
		/// For any pair of moves from 1 to 3, exactly three rules match, one per consequent.
		/// </summary>
		public void VerificaReglas(int a1, int a2)
		{
			for(int i = 0; i < CantidadReglas; i++)
			{
				ArregloReglas[i].VerificaRegla(a1, a2);
			}
		}

		public int ObtieneConsecuente()
		{
			// Starting at MinValue makes the first matching rule win. A later rule replaces it
			// only with a strictly greater weight, so ties keep the lowest index, which is the
			// lowest consequent. With all weights at 0 the reply is 1. If nothing matches,
			// IndiceRegla keeps its previous value, which is 0 at first.
			int peso = int.MinValue;
			for(int i = 0; i < CantidadReglas; i++)
			{
				if(ArregloReglas[i].Cumple)
					if(ArregloReglas[i].Peso > peso)
					{
						peso = ArregloReglas[i].Peso;
						IndiceRegla = i;
					}
			}
			Escogida = true;
			return ArregloReglas[IndiceRegla].Consecuente;
		}

		/// <summary>
		/// This adjusts the rule picked by the latest ObtieneConsecuente call, so it must run after
		/// that call in the same round. Before any such call no rule was picked, and nothing changes.
		/// </summary>
		public void Exito(bool exito)
		{
			if(Escogida)
				ArregloReglas[IndiceRegla].ReglaExitosa(exito);
		}
			
	}
}
