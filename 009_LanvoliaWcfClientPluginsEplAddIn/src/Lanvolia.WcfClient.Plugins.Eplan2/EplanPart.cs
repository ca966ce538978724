/*
 * Holds either a project Article in ObjA or a master-data part in ObjB, set through the implicit
 * conversions; the other property stays null.
 */
using Eplan.EplApi.DataModel;
using Eplan.EplApi.MasterData;

namespace Lanvolia.WcfClient.Plugins.Eplan2
{
	public class EplanPart
	{
		private EplanPart(Article article) => ObjA = article;

		private EplanPart(MDPart part) => ObjB = part;

		public Article ObjA { get; }
		public MDPart ObjB { get; }

		public static implicit operator EplanPart(Article article) => new EplanPart(article);

		public static implicit operator EplanPart(MDPart part) => new EplanPart(part);
	}
}
