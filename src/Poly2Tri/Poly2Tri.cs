/*
 * Enumerations for point orientation, triangulation mode and triangulation algorithm, with DTSweep
 * as the only algorithm.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Poly2Tri
{
    public enum Orientation
    {
        CW = 0,
        CCW = 1,
        Collinear = 2,
    }

    public enum TriangulationMode
    {
        Unconstrained,
        Constrained,
        Polygon
    }

	public enum TriangulationAlgorithm
	{
		DTSweep
	}
}
