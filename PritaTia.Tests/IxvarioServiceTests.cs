/*
 * These xUnit tests cover the string and XML interface of IxvarioService and the controller lookup
 * of FarmInterface. They read pens back through GetPenData, parse the returned XML and compare
 * attribute and element values joined into strings. The class shares an xUnit collection with
 * JsonServiceTests, so the two classes do not run in parallel while one of their tests changes
 * stored pens.
 */
using System.Linq;
using System.Xml.Linq;
using PritaTia.Interface;
using Xunit;

namespace PritaTia.Tests
{
	[Collection("stand-in")]
	public class IxvarioServiceTests
	{
		private readonly IxvarioService _service = new IxvarioService();

		/// <summary>
		/// Reads the whole farm again on each call and picks one Pen element by its id attribute;
		/// Single throws if that pen is missing or appears twice.
		/// </summary>
		private XElement penData(int farmId, int penId)
		{
			return XDocument.Parse(_service.GetPenData(farmId)).Root.Elements("Pen").Single(p => (int)p.Attribute("id") == penId);
		}

		[Fact]
		public void GetFarmListAnswersTheFarmIdsSeparatedBySemicolons()
		{
			Assert.Equal("1;2", _service.GetFarmList());
		}

		[Fact]
		public void GetPenDataWritesEveryPenOfTheFarmWithItsControllerAndItsSectionsSummationUnit()
		{
			XElement[] pens = XDocument.Parse(_service.GetPenData(1)).Root.Elements("Pen").ToArray();

			// The joined strings are sorted because the test does not rely on the service's pen
			// order; each entry holds the pen id, the node id and the summation unit.
			Assert.Equal(new[] { "101 1 0", "102 1 0", "103 1 0", "104 1 1", "201 2 0", "202 2 0", "203 2 0", "204 2 1" },
				pens.Select(p => p.Attribute("id").Value + " " + p.Element("NodeId").Value + " " + p.Element("Section_SummationUnit").Value).OrderBy(s => s));
		}

		[Fact]
		public void UpdateWithPensStoresThePensOrNamesTheFailedOnesOrRefusesAWrongFormat()
		{
			XElement pen = penData(1, 101);
			pen.Element("Name").Value = "Pen 101 renamed";
			pen.Element("NoOfPigs").Value = "17";

			Assert.Equal("UpdatedOK", _service.UpdateWithPens(1, new XElement("Data", pen).ToString()));
			XElement stored = penData(1, 101);
			Assert.Equal("Pen 101 renamed 17", stored.Element("Name").Value + " " + stored.Element("NoOfPigs").Value);

			// Id 999 matches no stored pen, so the answer lists that id followed by a semicolon
			// instead of UpdatedOK.
			pen.SetAttributeValue("id", 999);
			Assert.Equal("999;", _service.UpdateWithPens(1, new XElement("Data", pen).ToString()));

			// With the NoOfPigs element removed, the service refuses the whole payload and answers
			// with the format message instead of a list of ids.
			pen.Element("NoOfPigs").Remove();
			Assert.Equal("Pens had wrong format or was not present", _service.UpdateWithPens(1, new XElement("Data", pen).ToString()));
		}

		[Fact]
		public void GetProcessControllerIdsAnswersTheControllersOfAFarmAndNoneForAnUnknownFarm()
		{
			Assert.Equal(new[] { 1, 2 }, FarmInterface.Instance.GetProcessControllerIds(1).OrderBy(id => id));
			Assert.Empty(FarmInterface.Instance.GetProcessControllerIds(7));
		}
	}
}
