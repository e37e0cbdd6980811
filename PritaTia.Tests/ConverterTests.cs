/*
 * These xUnit tests cover the pen, mixes and curve converter singletons, and the fixed integer
 * values of some client language keys. Each converter test builds its entities in memory and
 * passes the farm and controller ids as arguments. It then compares the resulting wrapper fields,
 * joined into strings, with the expected text.
 */
using System.Collections.Generic;
using System.Linq;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using PritaTia.Converter;
using PritaTia.Wrapper;
using Xunit;

namespace PritaTia.Tests
{
	public class ConverterTests
	{
		[Fact]
		public void PenConverterKeepsPensWithASectionOrSowsOrPigsAndTakesTheIdsFromTheArguments()
		{
			// Pen 2 has no section and no animals, and pen 5 has only a negative section id, so
			// the test expects both to be dropped. Pen 4 stays because of its pigs, even though
			// its section is -1.
			List<Pen> pens = new List<Pen>
			{
				new Pen { Id = 1, Section_Id = 3, Curve_ID = 4, Group_ID = 5, Deviation = '-', ValveStatus = FEEDINGVALVE_STATUS.V7 },
				new Pen { Id = 2 },
				new Pen { Id = 3, NoOfSows = 4 },
				new Pen { Id = 4, NoOfPigs = 5, Section_Id = -1 },
				new Pen { Id = 5, Section_Id = -2 },
			};

			List<PenWrapper> wrappers = PenConverter.Instance.GetPenWrappers(pens, 7, 9);

			Assert.Equal(new[] { 1, 3, 4 }, wrappers.Select(w => w.Id));
			Assert.All(wrappers, w => Assert.Equal("7/9", w.FarmId + "/" + w.ProcessControllerId));
			PenWrapper first = wrappers[0];
			// Only the first pen sets section, curve, group, deviation and valve status, so only
			// this pen checks that those fields are copied across.
			Assert.Equal("3 4 5 - 7", first.SectionId + " " + first.CurveId + " " + first.GroupId + " " + first.Deviation + " " + first.ValveStatus);
		}

		[Fact]
		public void MixesAndCurveConvertersMapEachEntityInOrderWithTheIdsFromTheArguments()
		{
			List<MixtureWrapper> mixtures = MixesConverter.Instance.GetMixtureWrappers(
				new List<Mixes> { new Mixes { Id = 2, Name = "Grower" }, new Mixes { Id = 1, Name = "Weaner" } }, 7, 9);
			List<CurveWrapper> curves = CurveConverter.Instance.GetCurveWrappers(
				new List<Curve> { new Curve { Id = 3, Name = "Sow" } }, 8, 6);

			Assert.Equal(new[] { "2 Grower 7 9", "1 Weaner 7 9" }, mixtures.Select(m => m.Id + " " + m.Name + " " + m.FarmId + " " + m.ProcessControllerId));
			Assert.Equal(new[] { "3 Sow 8 6" }, curves.Select(c => c.Id + " " + c.Name + " " + c.FarmId + " " + c.ProcessControllerId));
		}

		[Fact]
		public void ClientLanguageKeysAreNumberedByTheirPosition()
		{
			// These asserts tie each key to a fixed integer, so inserting or reordering enum
			// members ahead of them makes the test fail.
			Assert.Equal(120, (int)CLIENT_LANGUAGE.DF_SECTIONSILO);
			Assert.Equal(121, (int)CLIENT_LANGUAGE.Kg);
			Assert.Equal(126, (int)CLIENT_LANGUAGE.Gram);
			Assert.Equal(127, (int)CLIENT_LANGUAGE.PROGRAMLINETYPE_DEFAULT);
			Assert.Equal(525, (int)CLIENT_LANGUAGE.FIP_NOT_ACTIVE);
			Assert.Equal(526, (int)CLIENT_LANGUAGE.COMPONENT_TYPE_PROTEIN);
			Assert.Equal(540, (int)CLIENT_LANGUAGE.COMPONENT_TYPE_LIQUID_MINERAL10);
		}
	}
}
