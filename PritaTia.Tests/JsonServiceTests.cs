/*
 * These xUnit tests call JsonService web methods through StandInFixture.CallWebMethod and
 * deserialize the returned JSON with Newtonsoft.Json. They cover the farm tree with its
 * controllers, mixtures and curves, the filtering of pens, the status codes of UpdatePen and its
 * refusal of GET. UpdatePen tests change stored pens and then read them back. For that reason the
 * class shares an xUnit collection with IxvarioServiceTests, so their tests do not run in
 * parallel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Newtonsoft.Json;
using PritaTia.Wrapper;
using Xunit;

namespace PritaTia.Tests
{
	[Collection("stand-in")]
	public class JsonServiceTests
	{
		private readonly JsonService _service = new JsonService();

		private List<PenWrapper> getPens(int farmId, int processControllerId)
		{
			string json = StandInFixture.CallWebMethod(() => _service.GetPens(farmId, processControllerId));
			return JsonConvert.DeserializeObject<List<PenWrapper>>(json);
		}

		/// <summary>
		/// Sends the update as a POST under the user manager and returns only the OperationStatus
		/// field of the deserialized answer.
		/// </summary>
		private int updatePen(string penJson, string password)
		{
			string json = StandInFixture.CallWebMethod(() => _service.UpdatePen(penJson, "manager", password), "POST");
			return JsonConvert.DeserializeObject<OperationResultWrapper>(json).OperationStatus;
		}

		[Fact]
		public void GetFarmsListsFarmsAndTheirControllersByIdEachWithItsOwnMixturesAndCurves()
		{
			string json = StandInFixture.CallWebMethod(() => _service.GetFarms());
			List<FarmWrapper> farms = JsonConvert.DeserializeObject<List<FarmWrapper>>(json);

			Assert.Equal(new[] { "1 North Farm: 1 North feeder A, 2 North feeder B", "2 South Farm: 1 South feeder" },
				farms.Select(f => f.Id + " " + f.Name + ": " + string.Join(", ", f.ProcessControllers.Select(p => p.Id + " " + p.Name))));
			// The second controller of the first farm is checked in detail; each of its mixtures
			// carries farm 1 and controller 2 as its ids.
			ProcessControllerWrapper northB = farms[0].ProcessControllers[1];
			Assert.Equal(new[] { "1 Lactation mix 1/2", "2 Gestation mix 1/2" }, northB.Mixtures.Select(m => m.Id + " " + m.Name + " " + m.FarmId + "/" + m.ProcessControllerId));
			Assert.Equal(new[] { "Sow curve", "Piglet curve" }, northB.Curves.Select(c => c.Name));
			Assert.Equal(new[] { "Finisher curve", "Gilt curve" }, farms[1].ProcessControllers[0].Curves.Select(c => c.Name));
		}

		[Fact]
		public void GetPensLeavesOutPensWithNoSectionAndNoAnimals()
		{
			// The test expects pen 202 to be missing from farm 1, controller 2, in line with the
			// rule that pens with no section and no animals are left out.
			List<PenWrapper> pens = getPens(1, 2);

			Assert.Equal(new[] { 201, 203, 204 }, pens.Select(p => p.Id));
			Assert.All(pens, p => Assert.Equal("1/2", p.FarmId + "/" + p.ProcessControllerId));
		}

		[Fact]
		public void UpdatePenAnswersOneForAStoredChangeMinusOneForAWrongPasswordAndZeroForAnUnknownPen()
		{
			PenWrapper pen = getPens(2, 1).Single(p => p.Id == 304);
			pen.Name = "Pen 304 renamed";
			pen.NoOfPigs = 18;

			// A status of 1 means the change was stored, and reading the pen again shows both
			// changed fields.
			Assert.Equal(1, updatePen(JsonConvert.SerializeObject(pen), "south"));
			PenWrapper stored = getPens(2, 1).Single(p => p.Id == 304);
			Assert.Equal("Pen 304 renamed 18", stored.Name + " " + stored.NoOfPigs);

			pen.Name = "Pen 304 not stored";
			// A wrong password gives -1 and keeps the name stored in the step above, so these
			// assertions depend on running in this order.
			Assert.Equal(-1, updatePen(JsonConvert.SerializeObject(pen), "wrong"));
			Assert.Equal("Pen 304 renamed", getPens(2, 1).Single(p => p.Id == 304).Name);

			pen.Id = 999;
			// An id that matches no pen gives 0, even with the correct password.
			Assert.Equal(0, updatePen(JsonConvert.SerializeObject(pen), "south"));
		}

		[Fact]
		public void UpdatePenRefusesAGetSoThatNoLoginTravelsInTheQueryString()
		{
			PenWrapper pen = getPens(2, 1).Single(p => p.Id == 303);
			pen.Name = "Pen 303 sent by GET";

			// A call without POST returns an empty body with response status 405, and the stored
			// name of pen 303 stays the same.
			Assert.Equal("", StandInFixture.CallWebMethod(() => _service.UpdatePen(JsonConvert.SerializeObject(pen), "manager", "south")));
			Assert.Equal(405, HttpContext.Current.Response.StatusCode);
			Assert.Equal("Pen 303", getPens(2, 1).Single(p => p.Id == 303).Name);
		}
	}
}
