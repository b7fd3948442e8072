/*
 * Defines plain value objects that carry game configuration, service requests and service
 * responses, along with per-level hero stats and leaderboard rows. Every class here only stores
 * what its constructor receives and returns it through properties; no member computes, validates
 * or converts anything. The Get...RequestVO classes implement IServiceRequestVO and the response
 * classes implement IServiceResponseVO, so they can be passed wherever those interfaces are
 * expected. Several request classes hold no data at all and are told apart only by their type.
 * Readonly fields get getter-only properties, while the other fields also get setters, so those
 * few values can change after construction.
 */
using System;
using System.Collections.Generic;

namespace BriroTia
{
	public partial class GameConfigsVO
	{
		/// <summary>
		/// These six fields, along with offensiveminionid, trainingcampstructureid and
		/// rocketlandingtime, are the only ones in this class without readonly, and each of them
		/// has a property setter. Every other value is fixed once the constructor returns.
		/// </summary>
		private int battlescouttime;
		private int battlepreventtime;
		private int adscratecooldown;
		private float timebetweenoffensiveminionwaves;
		private int offensiveminionsperwave;
		private int battlealerttime;
		/// <summary>
		/// Readonly fields can be assigned only here or in the constructor, so the getter-only
		/// property is the only way out. To change such a value, build a new GameConfigsVO.
		/// </summary>
		private readonly int collectresourcescooldown;
		private readonly int joincycleminimumremainingtime;
		/// <summary>
		/// Readonly only stops this field from pointing at another list. The list object is shared
		/// with whoever passed it to the constructor and with every reader of the property, so an
		/// Add or Remove made through any of them is seen by all.
		/// </summary>
		private readonly List<int> cyclewarningtimers;
		private readonly int requiredcrownstoopencrate;
		/// <summary>
		/// These four lists are stored exactly as received. Nothing here ties a ranges list to its
		/// cost list or checks their lengths or ordering, so any pairing between them is left to
		/// the code that reads them.
		/// </summary>
		private readonly List<int> gemscalculatorresourcestogemsranges;
		private readonly List<int> gemscalculatorresourcestogemscost;
		private readonly List<int> gemscalculatortimetogemsranges;
		private readonly List<int> gemscalculatortimetogemscost;
		private int offensiveminionid;
		private int trainingcampstructureid;
		private readonly int mothershipassetid;
		private readonly int freecratecooldown;
		/// <summary>
		/// A nested config object held by reference, not copied. If the constructor gets null, the
		/// property returns null.
		/// </summary>
		private readonly PatrolMinionConfigVO patrolminionconfigvo;
		private readonly int playernamemaxlength;
		private readonly int playernameminlength;
		private readonly int commandcentermarkerid;
		private readonly int defensiveunitsmarkerid;
		private readonly int heromarkerid;
		private readonly int offensiveunitsmarkerid;
		private readonly int wallmarkerid;
		/// <summary>
		/// Held by reference like the other lists here, so its contents can change after
		/// construction even though the field is readonly.
		/// </summary>
		private readonly List<int> cycleendingsoonalert;
		private readonly int comingsoonheroescount;
		private readonly int comingsoonarsenalstructures;
		private readonly int comingsoonworkshopstructures;
		private readonly int firstspawneffectid;
		private readonly int pveflagid;
		private readonly float timebetweendefensiveminionwaves;
		private readonly int defensiveminionsperwave;
		private readonly int testminionid;
		private readonly int defensiveheromarkerid;
		private readonly int nextscoutsallowed;
		private readonly int transporterid;
		private readonly int freecrateid;
		private readonly int adscrateid;
		private readonly int comebacknotificationdelay;
		private readonly int requiredpvecrownstoopencrate;
		private readonly int troopsiconid;
		/// <summary>
		/// Nullable, so the config can carry no threshold at all. In that case the property returns
		/// null rather than zero, and readers must check HasValue before using the number.
		/// </summary>
		private readonly float? slowrequesttreshold;
		private readonly int discardquestcooldown;
		private readonly int speeduprewardtimereduction;
		private readonly int adsmaxtimebeforeopening;
		private readonly int requiredpvocrownstoopencrate;
		private readonly int bonuscrateid;
		private readonly int bonuscratecooldown;
		private readonly int showrateappremainingtime;
		/// <summary>
		/// Not readonly, unlike most of its neighbours, so RocketLandingTime can be overwritten
		/// after construction.
		/// </summary>
		private float rocketlandingtime;
		private readonly int pvoflagid;
		private readonly int firsttimeoffertriggercooldown;
		private readonly bool showvipinfosbutton;
		private readonly bool iapvalidation;
	
		/// <summary>
		/// Copies each argument into the field of the same name, one assignment per parameter, with
		/// no checks. Nulls, negative times, and a minimum name length above the maximum are all
		/// stored as given. The arguments are matched by position and most are int, so two swapped
		/// int arguments still compile and land in the wrong fields. Adding a value means adding a
		/// field, a parameter here and an assignment below.
		/// </summary>
		public GameConfigsVO(int battlescouttime, int battlepreventtime, int adscratecooldown, float timebetweenoffensiveminionwaves, int offensiveminionsperwave, int battlealerttime, int collectresourcescooldown, int joincycleminimumremainingtime, List<int> cyclewarningtimers, int requiredcrownstoopencrate, List<int> gemscalculatorresourcestogemsranges, List<int> gemscalculatorresourcestogemscost, List<int> gemscalculatortimetogemsranges, List<int> gemscalculatortimetogemscost, int offensiveminionid, int trainingcampstructureid, int mothershipassetid, int freecratecooldown, PatrolMinionConfigVO patrolminionconfigvo, int playernamemaxlength, int playernameminlength, int commandcentermarkerid, int defensiveunitsmarkerid, int heromarkerid, int offensiveunitsmarkerid, int wallmarkerid, List<int> cycleendingsoonalert, int comingsoonheroescount, int comingsoonarsenalstructures, int comingsoonworkshopstructures, int firstspawneffectid, int pveflagid, float timebetweendefensiveminionwaves, int defensiveminionsperwave, int testminionid, int defensiveheromarkerid, int nextscoutsallowed, int transporterid, int freecrateid, int adscrateid, int comebacknotificationdelay, int requiredpvecrownstoopencrate, int troopsiconid, float? slowrequesttreshold, int discardquestcooldown, int speeduprewardtimereduction, int adsmaxtimebeforeopening, int requiredpvocrownstoopencrate, int bonuscrateid, int bonuscratecooldown, int showrateappremainingtime, float rocketlandingtime, int pvoflagid, int firsttimeoffertriggercooldown, bool showvipinfosbutton, bool iapvalidation)
		{
			// The this. prefix is required because each parameter has the same name as its field
			// and hides it inside the constructor. Without the prefix, each line would assign the
			// parameter to itself and leave the field at its default.
			this.battlescouttime = battlescouttime;
			this.battlepreventtime = battlepreventtime;
			this.adscratecooldown = adscratecooldown;
			this.timebetweenoffensiveminionwaves = timebetweenoffensiveminionwaves;
			this.offensiveminionsperwave = offensiveminionsperwave;
			this.battlealerttime = battlealerttime;
			this.collectresourcescooldown = collectresourcescooldown;
			this.joincycleminimumremainingtime = joincycleminimumremainingtime;
			this.cyclewarningtimers = cyclewarningtimers;
			this.requiredcrownstoopencrate = requiredcrownstoopencrate;
			this.gemscalculatorresourcestogemsranges = gemscalculatorresourcestogemsranges;
			this.gemscalculatorresourcestogemscost = gemscalculatorresourcestogemscost;
			this.gemscalculatortimetogemsranges = gemscalculatortimetogemsranges;
			this.gemscalculatortimetogemscost = gemscalculatortimetogemscost;
			this.offensiveminionid = offensiveminionid;
			this.trainingcampstructureid = trainingcampstructureid;
			this.mothershipassetid = mothershipassetid;
			this.freecratecooldown = freecratecooldown;
			this.patrolminionconfigvo = patrolminionconfigvo;
			this.playernamemaxlength = playernamemaxlength;
			this.playernameminlength = playernameminlength;
			this.commandcentermarkerid = commandcentermarkerid;
			this.defensiveunitsmarkerid = defensiveunitsmarkerid;
			this.heromarkerid = heromarkerid;
			this.offensiveunitsmarkerid = offensiveunitsmarkerid;
			this.wallmarkerid = wallmarkerid;
			this.cycleendingsoonalert = cycleendingsoonalert;
			this.comingsoonheroescount = comingsoonheroescount;
			this.comingsoonarsenalstructures = comingsoonarsenalstructures;
			this.comingsoonworkshopstructures = comingsoonworkshopstructures;
			this.firstspawneffectid = firstspawneffectid;
			this.pveflagid = pveflagid;
			this.timebetweendefensiveminionwaves = timebetweendefensiveminionwaves;
			this.defensiveminionsperwave = defensiveminionsperwave;
			this.testminionid = testminionid;
			this.defensiveheromarkerid = defensiveheromarkerid;
			this.nextscoutsallowed = nextscoutsallowed;
			this.transporterid = transporterid;
			this.freecrateid = freecrateid;
			this.adscrateid = adscrateid;
			this.comebacknotificationdelay = comebacknotificationdelay;
			this.requiredpvecrownstoopencrate = requiredpvecrownstoopencrate;
			this.troopsiconid = troopsiconid;
			this.slowrequesttreshold = slowrequesttreshold;
			this.discardquestcooldown = discardquestcooldown;
			this.speeduprewardtimereduction = speeduprewardtimereduction;
			this.adsmaxtimebeforeopening = adsmaxtimebeforeopening;
			this.requiredpvocrownstoopencrate = requiredpvocrownstoopencrate;
			this.bonuscrateid = bonuscrateid;
			this.bonuscratecooldown = bonuscratecooldown;
			this.showrateappremainingtime = showrateappremainingtime;
			this.rocketlandingtime = rocketlandingtime;
			this.pvoflagid = pvoflagid;
			this.firsttimeoffertriggercooldown = firsttimeoffertriggercooldown;
			this.showvipinfosbutton = showvipinfosbutton;
			this.iapvalidation = iapvalidation;
		}

		/// <summary>
		/// One of the few settable values. A write changes the value for every holder of this same
		/// object, since the class keeps no separate copy.
		/// </summary>
		public int BattleScoutTime
		{
			get
			{
				return this.battlescouttime;
			}
			set
			{
				this.battlescouttime = value;
			}
		}

		public int BattlePreventTime
		{
			get
			{
				return this.battlepreventtime;
			}
			set
			{
				this.battlepreventtime = value;
			}
		}

		public int AdsCrateCooldown
		{
			get
			{
				return this.adscratecooldown;
			}
			set
			{
				this.adscratecooldown = value;
			}
		}

		public float TimeBetweenOffensiveMinionWaves
		{
			get
			{
				return this.timebetweenoffensiveminionwaves;
			}
			set
			{
				this.timebetweenoffensiveminionwaves = value;
			}
		}

		public int OffensiveMinionsPerWave
		{
			get
			{
				return this.offensiveminionsperwave;
			}
			set
			{
				this.offensiveminionsperwave = value;
			}
		}

		public int BattleAlertTime
		{
			get
			{
				return this.battlealerttime;
			}
			set
			{
				this.battlealerttime = value;
			}
		}

		/// <summary>
		/// Getter-only because the backing field is readonly.
		/// </summary>
		public int CollectResourcesCoolDown
		{
			get
			{
				return this.collectresourcescooldown;
			}
		}

		public int JoinCycleMinimumRemainingTime
		{
			get
			{
				return this.joincycleminimumremainingtime;
			}
		}

		/// <summary>
		/// Returns the stored list itself, not a copy. Callers can change its contents even though
		/// there is no setter.
		/// </summary>
		public List<int> CycleWarningTimers
		{
			get
			{
				return this.cyclewarningtimers;
			}
		}

		public int RequiredCrownsToOpenCrate
		{
			get
			{
				return this.requiredcrownstoopencrate;
			}
		}

		/// <summary>
		/// Returns the stored ranges list by reference. Reading it never allocates, and editing it
		/// edits the config.
		/// </summary>
		public List<int> GemsCalculatorResourcesToGemsRanges
		{
			get
			{
				return this.gemscalculatorresourcestogemsranges;
			}
		}

		public List<int> GemsCalculatorResourcesToGemsCost
		{
			get
			{
				return this.gemscalculatorresourcestogemscost;
			}
		}

		public List<int> GemsCalculatorTimeToGemsRanges
		{
			get
			{
				return this.gemscalculatortimetogemsranges;
			}
		}

		public List<int> GemsCalculatorTimeToGemsCost
		{
			get
			{
				return this.gemscalculatortimetogemscost;
			}
		}

		public int OffensiveMinionId
		{
			get
			{
				return this.offensiveminionid;
			}
			set
			{
				this.offensiveminionid = value;
			}
		}

		public int TrainingCampStructureId
		{
			get
			{
				return this.trainingcampstructureid;
			}
			set
			{
				this.trainingcampstructureid = value;
			}
		}

		public int MothershipAssetId
		{
			get
			{
				return this.mothershipassetid;
			}
		}

		public int FreeCrateCooldown
		{
			get
			{
				return this.freecratecooldown;
			}
		}

		/// <summary>
		/// The property shares its name with its type. C# allows this and resolves each use of the
		/// name by context.
		/// </summary>
		public PatrolMinionConfigVO PatrolMinionConfigVO
		{
			get
			{
				return this.patrolminionconfigvo;
			}
		}

		/// <summary>
		/// Stored independently of PlayerNameMinLength. No relation between the two is enforced in
		/// this class.
		/// </summary>
		public int PlayerNameMaxLength
		{
			get
			{
				return this.playernamemaxlength;
			}
		}

		public int PlayerNameMinLength
		{
			get
			{
				return this.playernameminlength;
			}
		}

		public int CommandCenterMarkerId
		{
			get
			{
				return this.commandcentermarkerid;
			}
		}

		public int DefensiveUnitsMarkerId
		{
			get
			{
				return this.defensiveunitsmarkerid;
			}
		}

		public int HeroMarkerId
		{
			get
			{
				return this.heromarkerid;
			}
		}

		public int OffensiveUnitsMarkerId
		{
			get
			{
				return this.offensiveunitsmarkerid;
			}
		}

		public int WallMarkerId
		{
			get
			{
				return this.wallmarkerid;
			}
		}

		public List<int> CycleEndingSoonAlert
		{
			get
			{
				return this.cycleendingsoonalert;
			}
		}

		public int ComingSoonHeroesCount
		{
			get
			{
				return this.comingsoonheroescount;
			}
		}

		public int ComingSoonArsenalStructures
		{
			get
			{
				return this.comingsoonarsenalstructures;
			}
		}

		public int ComingSoonWorkshopStructures
		{
			get
			{
				return this.comingsoonworkshopstructures;
			}
		}

		public int FirstSpawnEffectId
		{
			get
			{
				return this.firstspawneffectid;
			}
		}

		public int PVEFlagId
		{
			get
			{
				return this.pveflagid;
			}
		}

		public float TimeBetweenDefensiveMinionWaves
		{
			get
			{
				return this.timebetweendefensiveminionwaves;
			}
		}

		public int DefensiveMinionsPerWave
		{
			get
			{
				return this.defensiveminionsperwave;
			}
		}

		public int TestMinionId
		{
			get
			{
				return this.testminionid;
			}
		}

		public int DefensiveHeroMarkerId
		{
			get
			{
				return this.defensiveheromarkerid;
			}
		}

		public int NextScoutsAllowed
		{
			get
			{
				return this.nextscoutsallowed;
			}
		}

		public int TransporterId
		{
			get
			{
				return this.transporterid;
			}
		}

		public int FreeCrateId
		{
			get
			{
				return this.freecrateid;
			}
		}

		public int AdsCrateId
		{
			get
			{
				return this.adscrateid;
			}
		}

		public int ComeBackNotificationDelay
		{
			get
			{
				return this.comebacknotificationdelay;
			}
		}

		public int RequiredPVECrownsToOpenCrate
		{
			get
			{
				return this.requiredpvecrownstoopencrate;
			}
		}

		public int TroopsIconId
		{
			get
			{
				return this.troopsiconid;
			}
		}

		/// <summary>
		/// May be null. A reader that casts straight to float throws when no threshold was
		/// supplied.
		/// </summary>
		public float? SlowRequestTreshold
		{
			get
			{
				return this.slowrequesttreshold;
			}
		}

		public int DiscardQuestCooldown
		{
			get
			{
				return this.discardquestcooldown;
			}
		}

		public int SpeedUpRewardTimeReduction
		{
			get
			{
				return this.speeduprewardtimereduction;
			}
		}

		public int AdsMaxTimeBeforeOpening
		{
			get
			{
				return this.adsmaxtimebeforeopening;
			}
		}

		public int RequiredPVOCrownsToOpenCrate
		{
			get
			{
				return this.requiredpvocrownstoopencrate;
			}
		}

		public int BonusCrateId
		{
			get
			{
				return this.bonuscrateid;
			}
		}

		public int BonusCrateCoolDown
		{
			get
			{
				return this.bonuscratecooldown;
			}
		}

		public int ShowRateAppRemainingTime
		{
			get
			{
				return this.showrateappremainingtime;
			}
		}

		/// <summary>
		/// Settable, like the battle timing values at the top. A write is visible to every holder
		/// of this instance.
		/// </summary>
		public float RocketLandingTime
		{
			get
			{
				return this.rocketlandingtime;
			}
			set
			{
				this.rocketlandingtime = value;
			}
		}

		public int PVOFlagId
		{
			get
			{
				return this.pvoflagid;
			}
		}

		public int FirstTimeOfferTriggerCooldown
		{
			get
			{
				return this.firsttimeoffertriggercooldown;
			}
		}

		public bool ShowVipInfosButton
		{
			get
			{
				return this.showvipinfosbutton;
			}
		}

		public bool IAPValidation
		{
			get
			{
				return this.iapvalidation;
			}
		}
	}

	/// <summary>
	/// Carries no data, so only its type says what is being asked. The explicit empty constructor
	/// behaves exactly like the default one the compiler would generate.
	/// </summary>
	public class GetAdsRewardRequestVO : IServiceRequestVO
	{
		public GetAdsRewardRequestVO()
		{
		}
	}

	public partial class GetAdsRewardResponseVO : IServiceResponseVO
	{
		/// <summary>
		/// Readonly reference to the caller's list. Its contents stay mutable.
		/// </summary>
		private readonly List<CrateOpeningVO> crates;

		/// <summary>
		/// Keeps the given list by reference. An empty list and null are both stored unchanged, so
		/// readers of Crates must handle both.
		/// </summary>
		public GetAdsRewardResponseVO(List<CrateOpeningVO> crates)
		{
			this.crates = crates;
		}

		public List<CrateOpeningVO> Crates
		{
			get
			{
				return this.crates;
			}
		}
	}

	public class GetBattleReportRequestVO : IServiceRequestVO
	{
		public GetBattleReportRequestVO()
		{
		}
	}

	public partial class GetBattleReportResponseVO : IServiceResponseVO
	{
		/// <summary>
		/// Not readonly, so the whole list can be swapped through the BattleReports setter.
		/// </summary>
		private List<BattleReportVO> battlereports;

		public GetBattleReportResponseVO(List<BattleReportVO> battlereports)
		{
			this.battlereports = battlereports;
		}

		/// <summary>
		/// The setter replaces the list reference. Code still holding the previous list will not
		/// see later changes made to the new one.
		/// </summary>
		public List<BattleReportVO> BattleReports
		{
			get
			{
				return this.battlereports;
			}
			set
			{
				this.battlereports = value;
			}
		}
	}

	/// <summary>
	/// Another empty request, distinguished from the others only by its type.
	/// </summary>
	public class GetBonusCrateRequestVO : IServiceRequestVO
	{
		public GetBonusCrateRequestVO()
		{
		}
	}

	public partial class GetBonusCrateResponseVO : IServiceResponseVO
	{
		/// <summary>
		/// Same shape as the ads-reward and shop-offer responses, but a distinct type, so code that
		/// accepts one of them does not accept the others.
		/// </summary>
		private readonly List<CrateOpeningVO> crates;

		public GetBonusCrateResponseVO(List<CrateOpeningVO> crates)
		{
			this.crates = crates;
		}

		public List<CrateOpeningVO> Crates
		{
			get
			{
				return this.crates;
			}
		}
	}

	public partial class GetLeagueDetailsRequestVO : IServiceRequestVO
	{
		/// <summary>
		/// The only value this request carries.
		/// </summary>
		private readonly int leagueid;

		/// <summary>
		/// The id is stored without any range check, so zero or negative ids pass through
		/// unchanged.
		/// </summary>
		public GetLeagueDetailsRequestVO(int leagueid)
		{
			this.leagueid = leagueid;
		}

		public int LeagueId
		{
			get
			{
				return this.leagueid;
			}
		}
	}

	public partial class GetLeagueDetailsResponseVO : IServiceResponseVO
	{
		private readonly List<CrateVO> cratelist;
		/// <summary>
		/// Map width, height and wall amount are plain ints taken as given. Nothing here checks
		/// that they are positive or consistent with each other.
		/// </summary>
		private readonly int mapwidth;
		private readonly int mapheight;
		private readonly int wallamount;

		/// <summary>
		/// Arguments are positional. Swapping mapwidth and mapheight still compiles and silently
		/// transposes the map size.
		/// </summary>
		public GetLeagueDetailsResponseVO(List<CrateVO> cratelist, int mapwidth, int mapheight, int wallamount)
		{
			this.cratelist = cratelist;
			this.mapwidth = mapwidth;
			this.mapheight = mapheight;
			this.wallamount = wallamount;
		}

		public List<CrateVO> CrateList
		{
			get
			{
				return this.cratelist;
			}
		}

		public int MapWidth
		{
			get
			{
				return this.mapwidth;
			}
		}

		public int MapHeight
		{
			get
			{
				return this.mapheight;
			}
		}

		public int WallAmount
		{
			get
			{
				return this.wallamount;
			}
		}
	}

	public class GetMothershipDataRequestVO : IServiceRequestVO
	{
		public GetMothershipDataRequestVO()
		{
		}
	}

	/// <summary>
	/// The only field is settable, so a caller can replace the MothershipVO after receiving the
	/// response.
	/// </summary>
	public class GetMothershipDataResponseVO : IServiceResponseVO
	{
		private MothershipVO mothership;

		public GetMothershipDataResponseVO(MothershipVO mothership)
		{
			this.mothership = mothership;
		}

		public MothershipVO Mothership
		{
			get
			{
				return this.mothership;
			}
			set
			{
				this.mothership = value;
			}
		}
	}

	public class GetServerDataRequestVO : IServiceRequestVO
	{
		public GetServerDataRequestVO()
		{
		}
	}

	public class GetServerDataResponseVO : IServiceResponseVO
	{
		/// <summary>
		/// Only server is settable. The debug flag and season values are readonly and fixed at
		/// construction.
		/// </summary>
		private ServerVO server;
		private readonly bool isdebug;
		private readonly int seasonid;
		private readonly int seasonendtime;

		/// <summary>
		/// Three of the four arguments are value types, so isdebug, seasonid and seasonendtime
		/// always hold a value. Only server can be null.
		/// </summary>
		public GetServerDataResponseVO(ServerVO server, bool isdebug, int seasonid, int seasonendtime)
		{
			this.server = server;
			this.isdebug = isdebug;
			this.seasonid = seasonid;
			this.seasonendtime = seasonendtime;
		}

		public ServerVO Server
		{
			get
			{
				return this.server;
			}
			set
			{
				this.server = value;
			}
		}

		public bool IsDebug
		{
			get
			{
				return this.isdebug;
			}
		}

		public int SeasonId
		{
			get
			{
				return this.seasonid;
			}
		}

		public int SeasonEndTime
		{
			get
			{
				return this.seasonendtime;
			}
		}
	}

	public class GetServerEnvironmentRequestVO : IServiceRequestVO
	{
		/// <summary>
		/// Version can be replaced through its setter, while platform is fixed at construction.
		/// </summary>
		private string version;
		private readonly Platform platform;
	
		public GetServerEnvironmentRequestVO(string version, Platform platform)
		{
			this.version = version;
			this.platform = platform;
		}
	
		public string Version
		{
			get
			{
				return this.version;
			}
			set
			{
				this.version = value;
			}
		}
	
		/// <summary>
		/// The property has the same name as its Platform type. C# resolves each use of the name by
		/// context.
		/// </summary>
		public Platform Platform
		{
			get
			{
				return this.platform;
			}
		}
	}
	
	public class GetServerEnvironmentResponseVO : IServiceResponseVO
	{
		/// <summary>
		/// Only the environment is settable. The manifest reference stays fixed, though the object
		/// it points to is not protected here.
		/// </summary>
		private ServerEnvironmentVO serverenvironment;
		private readonly AssetBundleManifestVO manifest;

		public GetServerEnvironmentResponseVO(ServerEnvironmentVO serverenvironment, AssetBundleManifestVO manifest)
		{
			this.serverenvironment = serverenvironment;
			this.manifest = manifest;
		}

		public ServerEnvironmentVO ServerEnvironment
		{
			get
			{
				return this.serverenvironment;
			}
			set
			{
				this.serverenvironment = value;
			}
		}

		public AssetBundleManifestVO Manifest
		{
			get
			{
				return this.manifest;
			}
		}
	}

	/// <summary>
	/// Empty request. Like the others of its kind, it is identified by type alone.
	/// </summary>
	public class GetShopOfferServiceRequestVO : IServiceRequestVO
	{
		public GetShopOfferServiceRequestVO()
		{
		}
	}

	public class GetShopOfferServiceResponseVO : IServiceResponseVO
	{
		/// <summary>
		/// Held by reference. An empty list and null both pass through unchanged.
		/// </summary>
		private readonly List<CrateOpeningVO> crates;

		public GetShopOfferServiceResponseVO(List<CrateOpeningVO> crates)
		{
			this.crates = crates;
		}

		public List<CrateOpeningVO> Crates
		{
			get
			{
				return this.crates;
			}
		}
	}

	public class GetUserDataRequestVO : IServiceRequestVO
	{	
		public GetUserDataRequestVO()
		{
		}
	}
	
	/// <summary>
	/// Only UserMap, UserName, Trophies, LeaderboardPosition and HasSetName have setters. Every
	/// other value is readonly and fixed at construction, so updating one of those means building a
	/// new response.
	/// </summary>
	public class GetUserDataResponseVO : IServiceResponseVO
	{
		private UserMapVO usermap;
		private string username;
		private int trophies;
		private int leaderboardposition;
		private readonly int crowns;
		private readonly int nextcrowncrateavailability;
		private readonly string userid;
		private readonly int leagueid;
		private readonly int previousleagueid;
		private readonly int pendingleaguereward;
		private readonly UserStatus userstatus;
		private readonly int battlereportwatchtime;		
		private readonly int nextshopofferavailability;
		private readonly int nextadscrateavailability;
		private readonly int environmentid;
		/// <summary>
		/// Both lists are stored by reference. Callers can add to or remove from them even though
		/// the fields are readonly.
		/// </summary>
		private readonly List<RewardVO> rewardsinbox;
		private readonly List<PVEMissionVO> pvemissions;
		private readonly int pvestars;
		private readonly int nextquestdiscardavailabletime;
		private readonly PlayerPermissions permissions;
		/// <summary>
		/// The only settable bool in this class. The other flag, mustwatchlanding, is readonly.
		/// </summary>
		private bool hassetname;
		/// <summary>
		/// A single crate object held by reference. It may be null if the constructor received
		/// null.
		/// </summary>
		private readonly CrateVO questcrate;
		private readonly int shieldendtime;
		private readonly int nextdailyrewardavailabletime;
		private readonly int dailyrewardcount;
		private readonly int pvostars;
		private readonly int nextbonuscrateavailabletime;
		private readonly bool mustwatchlanding;
		private readonly UserActionsCountersVO useractionscounters;
		private readonly int vipstatusendtime;
		private readonly int firsttimeofferendtime;
		private readonly int ftuecompletiontime;

		/// <summary>
		/// Takes thirty-two positional arguments, most of them int, and assigns each to its
		/// same-named field without checks. The compiler cannot catch two int arguments passed in
		/// the wrong order, so callers must follow the parameter list exactly. Strings such as
		/// username and userid can be null or empty and are stored as they are.
		/// </summary>
		public GetUserDataResponseVO(UserMapVO usermap, string username, int trophies, int leaderboardposition, int crowns, int nextcrowncrateavailability, string userid, int leagueid, int previousleagueid, int pendingleaguereward, UserStatus userstatus, int battlereportwatchtime, int nextshopofferavailability, int nextadscrateavailability, int environmentid, List<RewardVO> rewardsinbox, List<PVEMissionVO> pvemissions, int pvestars, int nextquestdiscardavailabletime, PlayerPermissions permissions, bool hassetname, CrateVO questcrate, int shieldendtime, int nextdailyrewardavailabletime, int dailyrewardcount, int pvostars, int nextbonuscrateavailabletime, bool mustwatchlanding, UserActionsCountersVO useractionscounters, int vipstatusendtime, int firsttimeofferendtime, int ftuecompletiontime)
		{
			this.usermap = usermap;
			this.username = username;
			this.trophies = trophies;
			this.leaderboardposition = leaderboardposition;
			this.crowns = crowns;
			this.nextcrowncrateavailability = nextcrowncrateavailability;
			this.userid = userid;
			this.leagueid = leagueid;
			this.previousleagueid = previousleagueid;
			this.pendingleaguereward = pendingleaguereward;
			this.userstatus = userstatus;
			this.battlereportwatchtime = battlereportwatchtime;
			this.nextshopofferavailability = nextshopofferavailability;
			this.nextadscrateavailability = nextadscrateavailability;
			this.environmentid = environmentid;
			this.rewardsinbox = rewardsinbox;
			this.pvemissions = pvemissions;
			this.pvestars = pvestars;
			this.nextquestdiscardavailabletime = nextquestdiscardavailabletime;
			this.permissions = permissions;
			this.hassetname = hassetname;
			this.questcrate = questcrate;
			this.shieldendtime = shieldendtime;
			this.nextdailyrewardavailabletime = nextdailyrewardavailabletime;
			this.dailyrewardcount = dailyrewardcount;
			this.pvostars = pvostars;
			this.nextbonuscrateavailabletime = nextbonuscrateavailabletime;
			this.mustwatchlanding = mustwatchlanding;
			this.useractionscounters = useractionscounters;
			this.vipstatusendtime = vipstatusendtime;
			this.firsttimeofferendtime = firsttimeofferendtime;
			this.ftuecompletiontime = ftuecompletiontime;
		}
	
		/// <summary>
		/// Settable, so the map reference can be replaced after the response has been received.
		/// </summary>
		public UserMapVO UserMap
		{
			get
			{
				return this.usermap;
			}
			set
			{
				this.usermap = value;
			}
		}
	
		public string UserName
		{
			get
			{
				return this.username;
			}
			set
			{
				this.username = value;
			}
		}
	
		/// <summary>
		/// Trophies and LeaderboardPosition are settable independently. Changing one does not
		/// update the other.
		/// </summary>
		public int Trophies
		{
			get
			{
				return this.trophies;
			}
			set
			{
				this.trophies = value;
			}
		}
	
		public int LeaderboardPosition
		{
			get
			{
				return this.leaderboardposition;
			}
			set
			{
				this.leaderboardposition = value;
			}
		}

		public int Crowns
		{
			get
			{
				return this.crowns;
			}
		}

		public int NextCrownCrateAvailability
		{
			get
			{
				return this.nextcrowncrateavailability;
			}
		}

		public string UserId
		{
			get
			{
				return this.userid;
			}
		}

		public int LeagueId
		{
			get
			{
				return this.leagueid;
			}
		}
		public int PreviousLeagueId
		{
			get
			{
				return this.previousleagueid;
			}
		}

		public int PendingLeagueReward
		{
			get
			{
				return this.pendingleaguereward;
			}
		}

		public UserStatus UserStatus
		{
			get
			{
				return this.userstatus;
			}
		}

		public int BattleReportWatchTime
		{
			get
			{
				return this.battlereportwatchtime;
			}
		}
		
		public int NextShopOfferAvailability
		{
			get
			{
				return this.nextshopofferavailability;
			}
		}

		public int NextAdsCrateAvailability
		{
			get
			{
				return this.nextadscrateavailability;
			}
		}

		public int EnvironmentId
		{
			get
			{
				return this.environmentid;
			}
		}

		/// <summary>
		/// Returns the inbox list itself, so changes made through it are visible to every reader of
		/// this response.
		/// </summary>
		public List<RewardVO> RewardsInbox
		{
			get
			{
				return this.rewardsinbox;
			}
		}

		public List<PVEMissionVO> PVEMissions
		{
			get
			{
				return this.pvemissions;
			}
		}

		public int PVEStars
		{
			get
			{
				return this.pvestars;
			}
		}

		public int NextQuestDiscardAvailableTime
		{
			get
			{
				return this.nextquestdiscardavailabletime;
			}
		}

		public PlayerPermissions Permissions
		{
			get
			{
				return this.permissions;
			}
		}

		/// <summary>
		/// The setter lets this flag be flipped after construction without rebuilding the response.
		/// </summary>
		public bool HasSetName
		{
			get
			{
				return this.hassetname;
			}
			set
			{
				this.hassetname = value;
			}
		}

		public CrateVO QuestCrate
		{
			get
			{
				return this.questcrate;
			}
		}

		public int ShieldEndTime
		{
			get
			{
				return this.shieldendtime;
			}
		}
		
		public int NextDailyRewardAvailableTime
		{
			get
			{
				return this.nextdailyrewardavailabletime;
			}
		}

		public int DailyRewardCount
		{
			get
			{
				return this.dailyrewardcount;
			}
		}
		
		public int PVOStars
		{
			get
			{
				return this.pvostars;
			}
		}

		public int NextBonusCrateAvailableTime
		{
			get
			{
				return this.nextbonuscrateavailabletime;
			}
		}

		public bool MustWatchLanding
		{
			get
			{
				return this.mustwatchlanding;
			}
		}

		public UserActionsCountersVO UserActionsCounters
		{
			get
			{
				return this.useractionscounters;
			}
		}

		public int VIPStatusEndTime
		{
			get
			{
				return this.vipstatusendtime;
			}
		}
		
		public int FirstTimeOfferEndTime
		{
			get
			{
				return this.firsttimeofferendtime;
			}
		}
		public int FTUECompletionTime
		{
			get
			{
				return this.ftuecompletiontime;
			}
		}
	}

	public class GetUserOperationsRequestVO : IServiceRequestVO
	{
		public GetUserOperationsRequestVO()
		{
		}
	}

	/// <summary>
	/// Holds no fields. An instance carries no data beyond its type.
	/// </summary>
	public class GetUserOperationsResponseVO : IServiceResponseVO
	{
		public GetUserOperationsResponseVO ()
		{
		}
	}

	public class GetUserQuestsRequestVO : IServiceRequestVO
	{
		public GetUserQuestsRequestVO()
		{
		}
	}

	/// <summary>
	/// Also fieldless, so receiving it conveys nothing beyond its type.
	/// </summary>
	public class GetUserQuestsResponseVO : IServiceResponseVO
	{
		public GetUserQuestsResponseVO ()
		{
		}
	}

	public class HeroesChangedMessageResponseVO : IServiceResponseVO
	{
		/// <summary>
		/// Readonly reference to the caller's list. Entries can still be added or removed through
		/// the Heroes property.
		/// </summary>
		private readonly List<UserHeroVO> heroes;

		public HeroesChangedMessageResponseVO(List<UserHeroVO> heroes)
		{
			this.heroes = heroes;
		}

		public List<UserHeroVO> Heroes
		{
			get
			{
				return this.heroes;
			}
		}
	}

	/// <summary>
	/// Implements IIdentifiableItemVO and exposes a settable Id. Most stats have setters, but cost,
	/// xpreward and tombstonereward are readonly and getter-only.
	/// </summary>
	public class HeroLevelVO : IIdentifiableItemVO
	{
		private int id;
		private int level;
		private int heroid;
		private int health;
		private float attackrate;
		private float attackdelay;
		private int attackvalue;
		/// <summary>
		/// Attack, detection and area ranges are stored as lists of floats rather than single
		/// numbers. This class neither fixes how many entries they hold nor checks them.
		/// </summary>
		private List<float> attackrange;
		private List<float> detectionrange;
		private float speed;
		private int projectilespeed;
		private float aoemultiplier;
		private List<float> aoerange;
		private int skilllevel;
		private int tokenupgradeprice;
		/// <summary>
		/// Both ResourcesVO values are readonly references. The objects they point to are not
		/// protected by this class.
		/// </summary>
		private readonly ResourcesVO cost;
		private readonly int xpreward;
		private int numberofprojectilesbyemission;
		private readonly ResourcesVO tombstonereward;
	
		/// <summary>
		/// Assigns each of the nineteen arguments to its same-named field. Several float and int
		/// parameters sit next to each other, so an argument in the wrong place still compiles.
		/// </summary>
		public HeroLevelVO(int id, int level, int heroid, int health, float attackrate, float attackdelay, int attackvalue, List<float> attackrange, List<float> detectionrange, float speed, int projectilespeed, float aoemultiplier, List<float> aoerange, int skilllevel, int tokenupgradeprice, ResourcesVO cost, int xpreward, int numberofprojectilesbyemission, ResourcesVO tombstonereward)
		{
			this.id = id;
			this.level = level;
			this.heroid = heroid;
			this.health = health;
			this.attackrate = attackrate;
			this.attackdelay = attackdelay;
			this.attackvalue = attackvalue;
			this.attackrange = attackrange;
			this.detectionrange = detectionrange;
			this.speed = speed;
			this.projectilespeed = projectilespeed;
			this.aoemultiplier = aoemultiplier;
			this.aoerange = aoerange;
			this.skilllevel = skilllevel;
			this.tokenupgradeprice = tokenupgradeprice;
			this.cost = cost;
			this.xpreward = xpreward;
			this.numberofprojectilesbyemission = numberofprojectilesbyemission;
			this.tombstonereward = tombstonereward;
		}

		/// <summary>
		/// Unlike the cost and reward values, the id can be changed after construction.
		/// </summary>
		public int Id
		{
			get
			{
				return this.id;
			}
			set
			{
				this.id = value;
			}
		}

		public int Level
		{
			get
			{
				return this.level;
			}
			set
			{
				this.level = value;
			}
		}

		public int HeroId
		{
			get
			{
				return this.heroid;
			}
			set
			{
				this.heroid = value;
			}
		}

		public int Health
		{
			get
			{
				return this.health;
			}
			set
			{
				this.health = value;
			}
		}

		public float AttackRate
		{
			get
			{
				return this.attackrate;
			}
			set
			{
				this.attackrate = value;
			}
		}

		public float AttackDelay
		{
			get
			{
				return this.attackdelay;
			}
			set
			{
				this.attackdelay = value;
			}
		}

		public int AttackValue
		{
			get
			{
				return this.attackvalue;
			}
			set
			{
				this.attackvalue = value;
			}
		}

		public List<float> AttackRange
		{
			get
			{
				return this.attackrange;
			}
			set
			{
				this.attackrange = value;
			}
		}

		public List<float> DetectionRange
		{
			get
			{
				return this.detectionrange;
			}
			set
			{
				this.detectionrange = value;
			}
		}

		public float Speed
		{
			get
			{
				return this.speed;
			}
			set
			{
				this.speed = value;
			}
		}

		public int ProjectileSpeed
		{
			get
			{
				return this.projectilespeed;
			}
			set
			{
				this.projectilespeed = value;
			}
		}

		public float AOEMultiplier
		{
			get
			{
				return this.aoemultiplier;
			}
			set
			{
				this.aoemultiplier = value;
			}
		}

		public List<float> AOERange
		{
			get
			{
				return this.aoerange;
			}
			set
			{
				this.aoerange = value;
			}
		}

		public int SkillLevel
		{
			get
			{
				return this.skilllevel;
			}
			set
			{
				this.skilllevel = value;
			}
		}

		public int TokenUpgradePrice
		{
			get
			{
				return this.tokenupgradeprice;
			}
			set
			{
				this.tokenupgradeprice = value;
			}
		}

		public ResourcesVO Cost
		{
			get
			{
				return this.cost;
			}
		}

		public int XpReward
		{
			get
			{
				return this.xpreward;
			}
		}

		/// <summary>
		/// Settable like most stats here, and stored as given. A zero or negative count is not
		/// rejected.
		/// </summary>
		public int NumberOfProjectilesByEmission
		{
			get
			{
				return this.numberofprojectilesbyemission;
			}
			set
			{
				this.numberofprojectilesbyemission = value;
			}
		}

		public ResourcesVO TombstoneReward
		{
			get
			{
				return this.tombstonereward;
			}
		}
	}

	/// <summary>
	/// Carries a text, an int and a MessageType. Only the text can be changed after construction.
	/// </summary>
	public class InfoMessageVO : IServiceResponseVO
	{
		private string message;
		/// <summary>
		/// A field named value collides with the implicit value parameter of property setters.
		/// Inside any setter, a bare value means the incoming argument, so this field must always
		/// be reached as this.value.
		/// </summary>
		private readonly int value;
		private readonly MessageType type;
	
		public InfoMessageVO(string message, int value, MessageType type)
		{
			this.message = message;
			// Here this.value is the int field and the bare value is the constructor parameter,
			// which hides the field in this scope.
			this.value = value;
			this.type = type;
		}
	
		public string Message
		{
			get
			{
				return this.message;
			}
			// In this setter, value is the incoming string, not the int field declared above.
			set
			{
				this.message = value;
			}
		}
	
		public int Value
		{
			get
			{
				// The this. prefix selects the field. A getter has no implicit value parameter,
				// but the prefix keeps the meaning clear.
				return this.value;
			}
		}
	
		public MessageType Type
		{
			get
			{
				return this.type;
			}
		}
	}

	/// <summary>
	/// Implements no interface. Position, trophies and username are settable, while level and
	/// userid are fixed at construction.
	/// </summary>
	public class LeaderboardEntryVO
	{
		private int position;
		private int trophies;
		private string username;
		private readonly int level;
		private readonly string userid;
	
		/// <summary>
		/// Arguments are positional, and position, trophies and level are all int. A mix-up among
		/// them compiles and stores the numbers in the wrong fields.
		/// </summary>
		public LeaderboardEntryVO(int position, int trophies, string username, int level, string userid)
		{
			this.position = position;
			this.trophies = trophies;
			this.username = username;
			this.level = level;
			this.userid = userid;
		}
	
		/// <summary>
		/// Settable, so an entry's position can be changed in place. Nothing here keeps positions
		/// unique across entries.
		/// </summary>
		public int Position
		{
			get
			{
				return this.position;
			}
			set
			{
				this.position = value;
			}
		}
	
		public int Trophies
		{
			get
			{
				return this.trophies;
			}
			set
			{
				this.trophies = value;
			}
		}
	
		public string UserName
		{
			get
			{
				return this.username;
			}
			set
			{
				this.username = value;
			}
		}

		public int Level
		{
			get
			{
				return this.level;
			}
		}
	
		/// <summary>
		/// Readonly and stored as given, so it may be null or empty if the constructor received
		/// that.
		/// </summary>
		public string UserId
		{
			get
			{
				return this.userid;
			}
		}
	}
}
