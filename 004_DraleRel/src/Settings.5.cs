using System;
using System.Collections;
using System.Collections.Generic;
using System.Reactive.Linq;
using FSharp.Control.Reactive;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Newtonsoft.Json;

public static partial class Settings
{
    
	public sealed partial class EPSettings<Key> : IEquatable<EPSettings<Key>>, IStructuralEquatable, IComparable<EPSettings<Key>>, IComparable, IStructuralComparable
	{
		/// <summary>
		/// Structural equality under a caller-supplied comparer: true only when obj is an
		/// EPSettings&lt;Key&gt; and every field matches in declaration order. The &amp;&amp; chain
		/// stops at the first mismatch, so fields after it are never compared.
		/// </summary>
		public bool Equals(Object obj, System.Collections.IEqualityComparer comp)
		{
			// Within an instance method, this is normally non-null, so this branch is reached only
			// through an unusual call path; in that case the result is true only when obj is also
			// null.
			if (this == null)
			{
				return (obj == null);
			}
			else
			{
				// The cast is to the same closed generic type, so settings built with a different
				// Key type argument never compare equal, even when every field holds the same
				// values.
				var b = (obj as EPSettings<Key>);
				// A null obj, or one of another type, makes 'as' yield null and the result false,
				// never an exception. Key-typed parts and all option fields go through
				// GenericEqualityWithComparer, so comp decides equality of keys, pen sizes,
				// colours, window positions, licence details and language. Fields compared with ==
				// ignore comp entirely.
				return ((object)b != null) ? ze.Equals((object)b.ze, comp) && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<ViewModel.PenSize>>(comp, zf, b.zf) && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<ViewModel.PenSize>>(comp, zg, b.zg) && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<ViewModel.PenSize>>(comp, zh, b.zh) && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<ViewModel.PenSize>>(comp, zi, b.zi) && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<ViewModel.PenSize>>(comp, zj, b.zj) && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<ViewModel.PenSize>>(comp, zk, b.zk) && zl == b.zl && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<bool>>(comp, zm, b.zm) && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<bool>>(comp, zn, b.zn) && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<bool>>(comp, zo, b.zo) && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<bool>>(comp, zp, b.zp) && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<bool>>(comp, zq, b.zq) && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<bool>>(comp, zr, b.zr) && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<bool>>(comp, zs, b.zs) && zt == b.zt && zu == b.zu && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<ViewModel.Color>>(comp, zv, b.zv) && LanguagePrimitives.GenericEqualityWithComparer<Key>(comp, zw.Item1, b.zw.Item1) && zw.Item2.Equals(b.zw.Item2, comp) && zw.Item3 == b.zw.Item3 && LanguagePrimitives.GenericEqualityWithComparer<Key>(comp, zx.Item1, b.zx.Item1) && zx.Item2.Equals(b.zx.Item2, comp) && zx.Item3 == b.zx.Item3 && LanguagePrimitives.GenericEqualityWithComparer<Key>(comp, zy.Item1, b.zy.Item1) && zy.Item2.Equals(b.zy.Item2, comp) && zy.Item3 == b.zy.Item3 && LanguagePrimitives.GenericEqualityWithComparer<Key>(comp, zz.Item1, b.zz.Item1) && zz.Item2.Equals(b.zz.Item2, comp) && zz.Item3 == b.zz.Item3 && LanguagePrimitives.GenericEqualityWithComparer<Key>(comp, aaa.Item1, b.aaa.Item1) && aaa.Item2.Equals(b.aaa.Item2, comp) && aaa.Item3 == b.aaa.Item3 && LanguagePrimitives.GenericEqualityWithComparer<Key>(comp, aab.Item1, b.aab.Item1) && aab.Item2.Equals(b.aab.Item2, comp) && aab.Item3 == b.aab.Item3 && LanguagePrimitives.GenericEqualityWithComparer<Key>(comp, aac.Item1, b.aac.Item1) && aac.Item2.Equals(b.aac.Item2, comp) && aac.Item3 == b.aac.Item3 && LanguagePrimitives.GenericEqualityWithComparer<Key>(comp, aad.Item1, b.aad.Item1) && aad.Item2.Equals(b.aad.Item2, comp) && aad.Item3 == b.aad.Item3 && LanguagePrimitives.GenericEqualityWithComparer<Key>(comp, aae.Item1, b.aae.Item1) && aae.Item2.Equals(b.aae.Item2, comp) && aae.Item3 == b.aae.Item3 && LanguagePrimitives.GenericEqualityWithComparer<Key>(comp, aaf.Item1, b.aaf.Item1) && aaf.Item2.Equals(b.aaf.Item2, comp) && aaf.Item3 == b.aaf.Item3 && LanguagePrimitives.GenericEqualityWithComparer<Key>(comp, aag.Item1, b.aag.Item1) && aag.Item2.Equals(b.aag.Item2, comp) && aag.Item3 == b.aag.Item3 && LanguagePrimitives.GenericEqualityWithComparer<Key>(comp, aah.Item1, b.aah.Item1) && aah.Item2.Equals(b.aah.Item2, comp) && aah.Item3 == b.aah.Item3 && LanguagePrimitives.GenericEqualityWithComparer<Key>(comp, aai.Item1, b.aai.Item1) && aai.Item2.Equals(b.aai.Item2, comp) && aai.Item3 == b.aai.Item3 && LanguagePrimitives.GenericEqualityWithComparer<Key>(comp, aaj.Item1, b.aaj.Item1) && aaj.Item2.Equals(b.aaj.Item2, comp) && aaj.Item3 == b.aaj.Item3 && LanguagePrimitives.GenericEqualityWithComparer<Key>(comp, aak.Item1, b.aak.Item1) && aak.Item2.Equals(b.aak.Item2, comp) && aak.Item3 == b.aak.Item3 && LanguagePrimitives.GenericEqualityWithComparer<Key>(comp, aal.Item1, b.aal.Item1) && aal.Item2.Equals(b.aal.Item2, comp) && aal.Item3 == b.aal.Item3 && LanguagePrimitives.GenericEqualityWithComparer<Key>(comp, aam.Item1, b.aam.Item1) && aam.Item2.Equals(b.aam.Item2, comp) && aam.Item3 == b.aam.Item3 && LanguagePrimitives.GenericEqualityWithComparer<Key>(comp, aan.Item1, b.aan.Item1) && aan.Item2.Equals(b.aan.Item2, comp) && aan.Item3 == b.aan.Item3 && LanguagePrimitives.GenericEqualityWithComparer<Key>(comp, aao.Item1, b.aao.Item1) && aao.Item2.Equals(b.aao.Item2, comp) && aao.Item3 == b.aao.Item3 && LanguagePrimitives.GenericEqualityWithComparer<Key>(comp, aap.Item1, b.aap.Item1) && aap.Item2.Equals(b.aap.Item2, comp) && aap.Item3 == b.aap.Item3 && LanguagePrimitives.GenericEqualityWithComparer<Key>(comp, aaq.Item1, b.aaq.Item1) && aaq.Item2.Equals(b.aaq.Item2, comp) && aaq.Item3 == b.aaq.Item3 && LanguagePrimitives.GenericEqualityWithComparer<Key>(comp, aar.Item1, b.aar.Item1) && aar.Item2.Equals(b.aar.Item2, comp) && aar.Item3 == b.aar.Item3 && LanguagePrimitives.GenericEqualityWithComparer<Key>(comp, aas.Item1, b.aas.Item1) && aas.Item2.Equals(b.aas.Item2, comp) && aas.Item3 == b.aas.Item3 && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<System.Tuple<int, int>>>(comp, aat, b.aat) && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<System.Tuple<int, int>>>(comp, aau, b.aau) && aav == b.aav && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<Settings.LicenceSettings>>(comp, aaw, b.aaw) && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<ViewModel.SaveScreenShotMode>>(comp, aax, b.aax) && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<string>>(comp, aay, b.aay) && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<bool>>(comp, aaz, b.aaz) && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<bool>>(comp, aba, b.aba) && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<bool>>(comp, abb, b.abb) && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<bool>>(comp, abc, b.abc) && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<bool>>(comp, abd, b.abd) && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<Settings.LangugaeMode>>(comp, abe, b.abe) && LanguagePrimitives.GenericEqualityWithComparer<Microsoft.FSharp.Core.FSharpOption<string>>(comp, abf, b.abf) : false;
			}
		}
	}
	
}
