/*
 * Wraps one EPLAN data item so callers can pass a storable object, a master-data part or an
 * EplanPart through one type, and GetArticle then turns whichever source is set into an EplanPart.
 */
using Eplan.EplApi.DataModel;
using Eplan.EplApi.MasterData;
using System;

namespace Lanvolia.WcfClient.Plugins.Eplan2
{
	public class EplanObject
	{
		public EplanObject(StorableObject obj, Article article, int index)
		{
			ObjA = obj ?? throw new ArgumentNullException();
			ObjArticle = article;
			Index = index;
		}

		private EplanObject() { }

		public StorableObject ObjA { get; }
		public Article ObjArticle { get; private set; }
		public MDPart ObjPart { get; private set; }
		public int Index { get; }

		public static implicit operator EplanObject(StorableObject obj) => new EplanObject(obj, null, 0);

		public static implicit operator EplanObject(MDPart part) => new EplanObject { ObjPart = part };

		public static implicit operator EplanObject(EplanPart part) => new EplanObject { ObjArticle = part.ObjA, ObjPart = part.ObjB };

		/// <summary>
		/// Tries ObjA cast to Article first, then ObjArticle, then ObjPart, and each result is
		/// converted implicitly to EplanPart.
		/// </summary>
		public EplanPart GetArticle()
		{
			var a = ObjA as Article;
			if (a != null)
				return a;

			if (ObjArticle != null)
				return ObjArticle;

			return ObjPart;
		}
	}
}
