using Xunit;

public class InicioTests : Partida
{
	[Fact]
	public void Splash_abre_Inicio_a_los_diez_segundos_e_inicia_abre_Menu()
	{
		Carga("Splash");
		Ejecuta("wait 9.9");
		Assert.Equal("Splash", Escena);
		Ejecuta("wait 0.2");
		Assert.Equal("Inicio", Escena);
		Ejecuta("call Inicio inicia");
		Assert.Equal("Menu", Escena);
	}
}
