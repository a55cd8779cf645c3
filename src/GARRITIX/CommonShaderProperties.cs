/*
 * Serializable enum of standard Unity shader property names, with Other as the catch-all.
 */
using System;

namespace GARRITIX {
	[Serializable]
	public enum CommonShaderProperties {
		_MainTex,
		_BumpMap,
		_Cube,
		_DecalTex,
		_Detail,
		_ParallaxMap,
		Other
	}
}
