/*
 * Declares two layer services: fetching a CImage by name and opening a web page.
 */
using System;
using com.ms.vjsharp.cor;
using drasalix.chess;
using drasalix.chess.geom;
using drasalix.chess.graphics;

namespace drasalix.chess
{
	[JavaInterface]
	public interface BoardLayerContext
	{
		CImage	getImage	(String imageName);
		void	openWebPage	(String url);
	}
}
