/*
 * Resolves string identifiers to display text for UI labels, dialog lines and character names,
 * choosing a table by the language code stored in the saved game options. Each lookup reads that
 * code through CountryIdentifier on every call and switches on it. It then returns the entry from
 * an EN table in this class, from DialogStrings, or from a per-language table in another class.
 * Codes without their own case fall back to the EN tables, and an identifier missing from the
 * chosen table yields the marker "?!?!?!?!?!?". MissingIdentifiers compares the EN tables with the
 * PT ones to list keys PT lacks.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every table here is a static readonly Dictionary built by a collection initializer, which calls
/// Add once per entry when the type is initialized. A repeated key in any table makes Add throw
/// ArgumentException during that initialization, so the first access to any GameStrings member
/// fails with TypeInitializationException, and later accesses fail the same way. readonly fixes
/// only the field reference; the dictionaries themselves stay mutable. Keys use the default
/// comparer, so "MainMenu_Play" matches and "mainmenu_play" does not. Values are returned with
/// their [X], [Y], [D], [W] or [Z] tokens and markup tags untouched.
/// </summary>
public static class GameStrings
{
    //Use this to cross-reference a string identifier with its respective string
    public static readonly Dictionary<string, string> UI_EN = new Dictionary<string, string>()
    {
        { "MainMenu_Play", "Játsszon" },
        { "MainMenu_NewGame", "Új játék" },
        { "MainMenu_Continue", "Folytatás" },
        { "MainMenu_Exit", "Kilépés" },
        { "MainMenu_Version", "Verzió" },
        { "MainMenu_FPS", "fps" },
        { "MainMenu_PlaySpecialChars", "Játék" },
        { "MainMenu_OptionsSpecialChars", "Opciók" },
        { "MainMenu_ExitSpecialChars", "Kilépés" },
        { "MainMenu_SkipIntro", "Ugrás" },
        { "MainMenu_Loading", "Betöltés..." },
        { "MainMenu_SkipTutorial", "Kihagyni a bemutatókat?" },
        { "MainMenu_SkipTutorialDesc", "(a történet átugrik)" },
        { "MainMenu_SkipTutorialYes", "Igen" },
        { "MainMenu_SkipTutorialNo", "Nem" },
        { "MainMenu_SkipTutorialYes_Gamepad", "<sprite name=\"/buttonNorth\"> Igen" },
        { "MainMenu_SkipTutorialNo_Gamepad", "<sprite name=\"/buttonSouth\"> Nem" },
        { "MainMenu_SaveSlot_Name", "Slot [X]" },
        { "MainMenu_SaveSlot_Empty", "Üres" },
        { "MainMenu_SaveSlot_Level", "Szint:" },
        { "MainMenu_SaveSlot_Days", "Napok:" },
        { "MainMenu_SaveSlot_LastSaved", "Napok: Utolsó mentés:" },
        { "MainMenu_SaveSlot_ConfirmationText", "Biztos, hogy törölni akarja az adatokat a következő listából [X]?" },
        { "MainMenu_SaveSlot_ConfirmationCancel", "Cancel" },
        { "MainMenu_SaveSlot_ConfirmationConfirm", "Megerősítés" },
        { "Button_Collect_Skin", "Gyűjt" },
        { "MainMenu_GameMode_Normal", "Történet mód" },
        { "MainMenu_GameMode_Normal_Desc", "Egy történet a családról, ősi erőkről és brokkoliról. Az új vámpíroknak és a sötétség ifjú hercegeinek egyaránt szánt élmény." },
        { "MainMenu_GameMode_BossRush", "Boss Rush" },
        { "MainMenu_GameMode_BossRush_Desc", "Tartalmaz PERMADEATH-ot, több főnököt, rövidebb heteket, megnövelt XP-gyarapodást, házi HP-t, lélekkőcseppeket és egy különleges díjat a végén." },
        { "MainMenu_GameMode_Pacifist", "Farming mód" },
        { "MainMenu_GameMode_Pacifist_Desc", "Lazább éhségköltségek, előre felépített védekezés, bossharcok nélkül, rengeteg gazdálkodási telek és egy vadonatúj karakter, akivel megismerkedhetünk." },
        { "MainMenu_GameMode_Locked", "Fejezd be a bemutatót a történet módban, hogy feloldd ezt a lehetőséget" },
        { "NoQuests", "Nincsenek aktív küldetések" },
        { "QuestTutorial01_01", "Tisztíts meg egy mezőt [X]" },
        { "QuestTutorial01_02", "Gyűjts vizet egy cseppfolyóból [X]" },
        { "QuestTutorial01_03", "Gyűjts magot egy vadnövényből [X]" },
        { "QuestTutorial02_01", "Ültess el egy magot [X]" },
        { "QuestTutorial02_02", "Öntözd meg a magot [X]" },
        { "QuestTutorial02_03", "Kérlek, ne törj be a házba, ez egy bérelt ház." },
        { "QuestTutorial03_01", "Helyezz csapdákat a terményeid köré [X]" },
        { "QuestTutorial04_01", "Nyisd meg a Veggiepedia-t" },
        { "QuestTutorial05_01", "Lépj be a házba" },
        { "QuestTutorial05_02", "Lépj kapcsolatba az alkímia asztallal" },
        { "QuestTutorial05_03", "Lépj kapcsolatba a ruhásszekrénnyel" },
        { "QuestTutorial05_04", "Beszélgess a Reliquariummal" },
        { "QuestTutorial06_01", "Költsd el a lélekköveket [X]" },
        { "QuestTutorial06_02", "Nyisd meg a leltárt" },
        { "QuestTutorial07_01", "Komposztálj egy magot [X]" },
        { "QuestTutorial08_01", "Aludj el" },
        { "QuestTutorial08_02", "Túlélni az éjszakát" },
        { "QuestTutorial09_01", "Fogyassz el egy zöldséget [X]" },
        { "QuestTutorial09_02", "Aktiválj egy lélekgátat" },
        { "QuestTutorial10_01", "Etesd meg C'thult [X]" },
        { "QuestTutorial10_02", "Gyűjts varjúbogyót [X]" },
        { "QuestTutorial10_03", "Áss egy kincsesládát [X]" },
        { "QuestTutorial10_04", "Készíts egy deszkát [X]" },
        { "QuestTutorial10_05", "Tégla készítése [X]" },
        { "QuestTutorial11_01", "Gyűjts legalább 25 fát [X]" },
        { "QuestTutorial11_02", "Gyűjts legalább 25 követ [X]" },
        { "QuestTutorial11_03", "Építs egy kutat [X]" },
        { "QuestTutorial12_01", "Aludj el [X]" },
        { "QuestTutorial12_02", "Gyűjts vizet a kútból [X]" },
        { "QuestTutorial13_01", "Szedjetek le egy termesztett zöldséget [X]" },
        { "QuestTutorialFirstBoss_01", "Lépj be egy portálra" },
        { "QuestRequirementPlantNoVeg", "Ültess el egy magot" },
        { "QuestRequirementPlantWithVeg", "Ültessétek el a [X]" },
        { "QuestRequirementWaterNoVeg", "Öntözzön egy mezőt" },
        { "QuestRequirementWaterWithVeg", "Locsolás [X]" },
        { "QuestRequirementHarvestNoVeg", "Termesztett zöldség betakarítása" },
        { "QuestRequirementHarvestWithVeg", "Betakarítás [X]" },
        { "QuestRequirementGatherNoVeg", "Gyűjts magot egy vadon termő növényről" },
        { "QuestRequirementGatherWithVeg", "Gyűjts magot egy [X]" },
        { "QuestRequirementPrepare", "Ássunk új földet" },
        { "QuestRequirementClean", "Mező megtisztítása" },
        { "QuestRequirementDeliverNoVeg", "Zöldségszállítás [Y]" },
        { "QuestRequirementDeliverWithVeg", "Szállítsd ki a [X] a  címre. [Y]" },
        { "QuestRequirementCollectWater", "Vizet gyűjteni" },
        { "QuestRequirementEmbraceTheNight", "Öleld át az éjszakát" },
        { "QuestRequirementEmbraceTheDay", "Öleld át a nappalt" },
        { "QuestRequirementConsumeNoVeg", "Fogyassz zöldségeket" },
        { "QuestRequirementConsumeWithVeg", "Fogyasszon [X]" },
        { "QuestRequirementCollectItem", "Gyűjtsd össze a [X]" },
        { "QuestRequirementOpenChest", "Kincsesládát kinyitni" },
        { "QuestRequirementReleaseSoulsNoEnemy", "Győzd le a rosszfiúkat" },
        { "QuestRequirementReleaseSoulsWithEnemy", "Győzd le a [X] baddies" },
        { "QuestRequirementDig", "Áss fel rejtett kincseket" },
        { "QuestRequirementFish", "Etesd meg C'thult" },
        { "QuestRequirementSurvive7Days", "Túlélni 7 éjszakát" },
        { "QuestRequirementSurvive3Days", "Túlélni 3 éjszakát" },
        { "QuestRequirementCraftItem", "Készítsd el a [X]" },
        { "QuestRequirementBuildBlueprints", "Helyezz el és építs meg bármilyen tervrajzot" },
        { "ActionWater", "Vízmező" },
        { "ActionPlant", "Ültess magot" },
        { "ActionHarvest", "Aratás" },
        { "ActionClean", "Tiszta mező" },
        { "ActionPrepare", "Új mező ásása" },
        { "ActionShake", "Rázzuk fel a" },
        { "ActionCheckMail", "Ellenőrizd a postát" },
        { "ActionEnterHouse", "Menj befelé" },
        { "ActionLeaveHouse", "Menj ki" },
        { "ActionActivateDome", "Aktiváld a lélekhatárt" },
        { "ActionRegenerateDomeHp", "Visszaállítani a lélek gátat" },
        { "ActionFish", "C'thul etetése" },
        { "ActionDig", "Dig" },
        { "ActionBuildWell", "Építsd meg a" },
        { "ActionBuildWellStoreMaterials", "Anyagok elhelyezése" },
        { "ActionWellInteract", "Vizet gyűjteni" },
        { "ActionWellInteractDone", "Kimerült" },
        { "ActionOpenTreasure", "Nyit" },
        { "ActionOpenTreasureLocked", "Locked" },
        { "ActionOpenTreasureNumberEnemies", "[X]/[Y] Lelkek felszabadulnak" },
        { "ActionEnterPortal", "Belépés a portálon" },
        { "ActionBuild", "Build" },
        { "ActionMineInteract", "Gyűjtsd össze a követ!" },
        { "ActionMineInteractDone", "Üres bánya" },
        { "ActionLumbermillInteract", "Fát gyűjteni" },
        { "ActionLumbermillInteractDone", "Üres fűrészmalom" },
        { "ActionTalk", "Beszélgetés" },
        { "ActionDeliver", "Tárgyak szállítása" },
        { "ActionSoulCollectorInteract", "Lelkeket gyűjteni" },
        { "ActionSoulCollectorInteractDone", "Kimerült" },
        { "ActionUndertidePortalInteract", "Ajándékozás" },
        { "ActionDemonicArchwayEnable", "Enable" },
        { "ActionDemonicArchwayDisable", "Letiltás" },
        { "CarnivalPlayMinigame", "Play" },
        { "ActionLeaveCarnival", "Hagyja el a karnevált" },
        { "ActionInteract", "Interact" },
        { "OverPlant_DefensivePlant_Active", "Aktív" },
        { "OverPlant_DefensivePlant_Inactive", "Inaktív" },
        { "OverPlant_NeedsWater", "Vízre van szüksége" },
        { "OverPlant_Ready", "Kész" },
        { "OverPlant_ReadyDays", "Kész lesz [X] napok" },
        { "OverPlant_ReadyDaysFoggy", "Túl ködös, hogy megmondjam, mikor lesz kész." },
        { "OverPlant_Dry", "Száraz lesz [X] Napok múlva száraz lesz" },
        { "OverPlant_Spoil", "El fog romlani [X] napokig" },
        { "OverPlant_NoSeeds", "Nincs mag a leltárban" },
        { "Inventory_Title", "Leltár" },
        { "OverInventory_WaterNeeds", "Szükség lenne [X] víz" },
        { "OverInventory_ReadyDay", "Készen állna [X] napok" },
        { "OverInventory_Nourishment", "Visszaállítjuk [X] éhség" },
        { "OverInventory_AddExperience", "Hozzá fog adni... [X] tapasztalat" },
        { "OverInventory_AttackBuff", "Növeli a sebzést egy napig" },
        { "OverInventory_MovementSpeedBuff", "Növeli a mozgás sebességét egy napig" },
        { "OverInventory_ActivateMeleePet", "Megidéz egy védekező [X] háziállatot egy napra" },
        { "OverInventory_ActivateRangedPet", "Megidéz egy védekező [X] háziállatot egy napra" },
        { "InventoryFull", "Leltár tele" },
        { "RootyFrootyInventoryDesc", "2x véletlenszerű zöldség" },
        { "OverInventory_Consume", "Fogyasztja" },
        { "OverInventory_Open", "Nyit" },
        { "OverInventory_Drop", "Csepp" },
        { "SkillTree_Title", "Képesség fa" },
        { "SkillTree_Reset", "Reset" },
        { "SkillTree_ResetGamepad", "Reset <sprite name=/buttonWest>" },
        { "SkillTree_RangedAttack", "Távolsági támadás" },
        { "SkillTree_RangedAttack_Desc", "Elsődleges támadásodat távolsági lövedékre változtatod." },
        { "SkillTree_IncreaseMeleeSize", "+ Közelharci terület mérete" },
        { "SkillTree_IncreaseMeleeSize_Desc", "Növeli a közelharci támadásaid területének méretét" },
        { "SkillTree_IncreaseSkillSizeDuration", "+ Képesség mérete és időtartama" },
        { "SkillTree_IncreaseSkillSizeDuration_Desc", "Növeld a képességeid területének méretét és időtartamát." },
        { "SkillTree_AddProjectile", "+1 lövedék" },
        { "SkillTree_AddProjectile_Desc", "Távolsági lövedék hozzáadása az elsődleges támadásodhoz." },
        { "SkillTree_IncreaseDashLength", "+ Suhanás hossza" },
        { "SkillTree_IncreaseDashLength_Desc", "Növeli a rohanásod hosszát" },
        { "SkillTree_AoEonDash", "Képesség dobása özönvágás közben" },
        { "SkillTree_AoEonDash_Desc", "A képességed minden alkalommal előveszed, amikor rohansz" },
        { "SkillTree_ReduceSkillCooldown", "-1s képesség lehűlési ideje" },
        { "SkillTree_ReduceSkillCooldown_Desc", "Csökkentsd a képességed lehűlési idejét 1 másodperccel." },
        { "SkillTree_VerticalMelee", "+2 közelharci támadás" },
        { "SkillTree_VerticalMelee_Desc", "Hozzáad 2 függőleges közelharci támadást az elsődleges támadásodhoz." },
        { "SkillTree_RangedProjectileExplode", "Robbanó lövedékek" },
        { "SkillTree_RangedProjectileExplode_Desc", "A távolsági lövedékek találatnál felrobbannak" },
        { "SkillTree_BatFollower", "Pet Bat" },
        { "SkillTree_BatFollower_Desc", "A denevér állandóan körülötted kering és kárt okoz minden ellenségnek, akit megérint." },
        { "SkillTree_SkillPullsEnemies", "Gravitációs húzás" },
        { "SkillTree_SkillPullsEnemies_Desc", "A képességed a középpontjába húzza az ellenséget." },
        { "SkillTree_Vineplant", "Vinemaw megidézése" },
        { "SkillTree_Vineplant_Desc", "Változtasd meg a képességed, hogy megidézz egy Vinemaw-t, ahol dobott" },
        { "SkillTree_PiercingProjectiles", "Piercing Projectiles" },
        { "SkillTree_PiercingProjectiles_Desc", "A távolsági lövedékek több ellenséget is átszúrnak." },
        { "SkillTree_BloodySoil", "Véres talaj" },
        { "SkillTree_BloodySoil_Desc", "A mezőid állandóan öntözöttek" },
        { "SkillTree_QuenchingThirst", "Éjféli falatozás" },
        { "SkillTree_QuenchingThirst_Desc", "Az éjszakai ciklusok 10 %-kal csökkentik az éhségérzetedet." },
        { "SkillTree_Overgrowth", "Overgrowth" },
        { "SkillTree_Overgrowth_Desc", "A zöldségek 1 nappal gyorsabban nőnek" },
        { "SkillTree_MeleeInLine", "Háromszoros közelharci vonal" },
        { "SkillTree_MeleeInLine_Desc", "Adj hozzá 3 egymást követő közelharci támadást egy sorban az elsődleges támadásodhoz." },
        { "SkillTree_DogFollower", "Vámpírkutya" },
        { "SkillTree_DogFollower_Desc", "A vámpírkutya állandóan körülötted kering, és távolsági lövedékeket lő az ellenségre." },
        { "SkillTree_VeggieLover", "Veggie Lover" },
        { "SkillTree_VeggieLover_Desc", "A zöldségek fogyasztása több éhséget ad vissza" },
        { "SkillTree_HellfireTrail", "Pokoltűz ösvény" },
        { "SkillTree_HellfireTrail_Desc", "Folyamatosan közelharci támadások nyomát hagyod magad után, amikor mozogsz." },
        { "SkillTree_ProjectilesonDash", "+2 lövedék rohanáskor" },
        { "SkillTree_ProjectilesonDash_Desc", "Lőj +2 lövedéket, amikor rohansz" },
        { "SkillTree_HorizontalMelee", "+ 2 közelharci támadás" },
        { "SkillTree_HorizontalMelee_Desc", "Hozzáad 2 vízszintes közelharci támadást az elsődleges támadásodhoz." },
        { "SkillTree_SwarmOfBats", "Denevérraj" },
        { "SkillTree_SwarmOfBats_Desc", "5 távolsági lövedék kilövése, amikor rohansz." },
        { "SkillTree_TrapOneMoreDamage", "+1 csapda sebzés" },
        { "SkillTree_TrapOneMoreDamage_Desc", "A csapdák sebzése megnövekszik 1-gyel" },
        { "SkillTree_SpawnAnotherTrap", "Respawn csapda" },
        { "SkillTree_SpawnAnotherTrap_Desc", "Egy újabb csapda létrehozása, amikor aktiválódik" },
        { "SkillTree_SpawnRangedNovaTrap", "Nova csapda" },
        { "SkillTree_SpawnRangedNovaTrap_Desc", "Elindításkor egy nova távcsöves lövedéket hoz létre." },
        { "SkillTree_TrapOneMoreCharge", "+1 csapda töltés" },
        { "SkillTree_TrapOneMoreCharge_Desc", "Hozzáad még egy csapdatöltést" },
        { "SkillTree_TrapSuctionEffect", "Gravitációs kút csapda" },
        { "SkillTree_TrapSuctionEffect_Desc", "Folyamatosan a középpontjába húzza az ellenséget, amikor működésbe lép." },
        { "SkillTree_TrapIncreaseSize", "Csapda méretének növelése" },
        { "SkillTree_TrapIncreaseSize_Desc", "25%-kal növeli a csapda méretét" },
        { "SkillTree_BackwardsRangedProjectiles", "+2 Visszafelé irányuló lövedék" },
        { "SkillTree_BackwardsRangedProjectiles_Desc", "Hozzáad 2 távolsági hátrafelé irányuló lövedéket az elsődleges támadásodhoz." },
        { "SkillTree_BackwardsMelee", "Háromszoros hátrafelé közelharc" },
        { "SkillTree_BackwardsMelee_Desc", "3 egymást követő hátrafelé irányuló közelharci támadás hozzáadása egy sorban az elsődleges támadásodhoz." },
        { "SkillTree_Werefrog", "Werefrog" },
        { "SkillTree_Werefrog_Desc", "A Werefrog állandóan körülötted kering, és lassító ragacsot lő a közeli ellenségekre." },
        { "SkillTree_Wereghost", "Lil' Ghost" },
        { "SkillTree_Wereghost_Desc", "A Lil' Ghost állandóan körülötted kering, és megijeszti a közeli ellenséget." },
        { "SkillTree_TrapSpawnVinecrow", "Vinemaw csapda" },
        { "SkillTree_TrapSpawnVinecrow_Desc", "A csapdáid kiváltásakor egy Vinemaw-t fogsz létrehozni." },
        { "SkillTree_FearScreamOnDash", "Rémisztő sikoly Dash-on" },
        { "SkillTree_FearScreamOnDash_Desc", "Minden alkalommal, amikor rohansz, ijesztő sikolyt bocsátasz ki, megijesztve a közeli ellenségeket." },
        { "SkillTree_FrostbiteAura", "Frostbite Aura" },
        { "SkillTree_FrostbiteAura_Desc", "Nagyméretű aura, amely lelassítja a közeli ellenséget" },
        { "SkillTree_BlazingAura", "Lángoló aura" },
        { "SkillTree_BlazingAura_Desc", "Kisméretű aura, amely másodpercenként sebzi a közeli ellenséget." },
        { "SkillTree_HellscreamAura", "Hellscream Aura" },
        { "SkillTree_HellscreamAura_Desc", "Közepes méretű aura, amely 2 másodpercenként megijeszti a közelben lévő ellenséget." },
        { "SkillTree_DoppelgangerOnDash", "Doppelganger On Dash" },
        { "SkillTree_DoppelgangerOnDash_Desc", "Egy Doppelganger-t hoz létre dash-en, ami a közeli ellenségeket gúnyolja." },
        { "SkillTree_SpawnLivingShadow", "Élő árnyék" },
        { "SkillTree_SpawnLivingShadow_Desc", "Létrehoz egy élő árnyékot, amely utánozza a támadásaidat és képességeidet." },
        { "SkillTree_DoubleAuraEffectandSize", "Elvarázsolt aura" },
        { "SkillTree_DoubleAuraEffectandSize_Desc", "Megduplázza az aura hatását és hatótávolságát" },
        { "SkillTree_Soulstream", "Soulstream" },
        { "SkillTree_Soulstream_Desc", "Minden támadást egy erős sugárral helyettesít. Tartsd a támadáshoz" },
        { "SkillTree_RangedMastery", "Távolsági mester" },
        { "SkillTree_RangedMastery_Desc", "Nincs több közelharci támadás, de a távolsági támadások dupla sebzést okoznak." },
        { "SkillTree_MeleeMastery", "Közelharci mester" },
        { "SkillTree_MeleeMastery_Desc", "Nincs több távolsági támadás, de a közelharci támadások dupla sebzést okoznak." },
        { "SkillTree_BirdFollower", "Örök galamb" },
        { "SkillTree_BirdFollower_Desc", "Az Örök galamb állandóan körülötted kering, és kárt okoz minden ellenségnek, akit megérint." },
        { "SkillTree_Owl", "Fantom bagoly" },
        { "SkillTree_Owl_Desc", "A fantom bagoly állandóan körülötted kering, és megijeszti a közelben lévő ellenséget." },
        { "SkillTree_Moth", "Tündérmoly" },
        { "SkillTree_Moth_Desc", "A Tündérmoly állandóan körülötted kering, és lassító ragacsot lő a közeli ellenségekre." },
        { "SkillTree_SquirrelFollower", "Mágikus rágcsáló" },
        { "SkillTree_SquirrelFollower_Desc", "A mágikus rágcsáló állandóan körülötted kering, és távolsági lövedékeket lő az ellenségre." },
        { "SkillTree_DoppelgangerOnDashWithBat", "Doppelganger Bat" },
        { "SkillTree_DoppelgangerOnDashWithBat_Desc", "Egy denevért adsz hozzá bármelyik keltett Doppelgangerhez, amely állandóan kering körülötte." },
        { "SkillTree_DoppelgangerOnDashWithDog", "Doppelganger Vampire Dog" },
        { "SkillTree_DoppelgangerOnDashWithDog_Desc", "Adj egy vámpírkutyát bármelyik megszületett Doppelgangerhez, amely állandóan kering körülötte." },
        { "SkillTree_DoppelgangerOnDashWithFrog", "Doppelganger Werefrog" },
        { "SkillTree_DoppelgangerOnDashWithFrog_Desc", "Adj hozzá egy Werefrogot bármelyik ivadék Doppelgangerhez, amely állandóan keringeni fog körülötte." },
        { "SkillTree_FangmawOnTrigger", "Fangmaw csapda" },
        { "SkillTree_FangmawOnTrigger_Desc", "A csapdáid egy Fangmaw-t hoznak létre, amikor működésbe lépnek." },
        { "SkillTree_DartvineOnTrigger", "Dartvine csapda" },
        { "SkillTree_DartvineOnTrigger_Desc", "A csapdáid egy Dartvine-t hoznak létre, amikor működésbe lépnek." },
        { "SkillTree_BroodvineOnTrigger", "Broodvine csapda" },
        { "SkillTree_BroodvineOnTrigger_Desc", "A csapdáid egy Broodvine-t hoznak létre, amikor működésbe lépnek." },
        { "SkillTree_ThornmawOnTrigger", "Tüskésfarkú csapda" },
        { "SkillTree_ThornmawOnTrigger_Desc", "A csapdáid egy Thornmaw-t hoznak létre, amikor működésbe lépnek." },
        { "SkillTree_VinecrowOnTrigger", "Szőlőskert csapda" },
        { "SkillTree_VinecrowOnTrigger_Desc", "A csapdáid egy szőlővesszőt hoznak létre, amikor működésbe lépnek." },
        { "SkillTree_HellvineOnTrigger", "Pokolbéli csapda" },
        { "SkillTree_HellvineOnTrigger_Desc", "A csapdáid egy pokolfajzatot hoznak létre, amikor működésbe lépnek." },
        { "SkillTree_PyroSkillOnTrigger", "Pokoltűz fal csapda" },
        { "SkillTree_PyroSkillOnTrigger_Desc", "A csapdáid egy Pokoltűz falat hoznak létre, amikor működésbe lépnek." },
        { "Veggiepedia_Title", "Veggiepedia" },
        { "Veggiepedia_VeggieMarker", "Veggies" },
        { "Veggiepedia_EnemiesMarker", "Baddies" },
        { "Veggiepedia_BossesMarker", "Bossies" },
        { "Veggiepedia_EnemiesTitle", "Baddiepedia" },
        { "Veggiepedia_BossesTitle", "Bossiepedia" },
        { "Veggiepedia_DaysReady", "[X] napok" },
        { "Veggiepedia_LockedCharacter", "???" },
        { "Veggiepedia_HP", "HP:" },
        { "Veggiepedia_BaseHP", "ALAP HP:" },
        { "Veggiepedia_Drops", "Drops:" },
        { "Veggiepedia_ReadyIn", "Kész:" },
        { "Veggiepedia_RequiresWater", "Szükséges: Kész: Készenléti állapotban: Követelmény: Szükséges: Szükséges:" },
        { "Veggiepedia_Crop", "Termés" },
        { "Veggiepedia_CannotPlant", "Nem ültethető." },
        { "Veggiepedia_Berry", "Bogyó" },
        { "Veggiepedia_EnemySpawn", "Baddie" },
        { "Veggiepedia_Buffs", "Buff:" },
        { "Veggiepedia_BuffText", "(Növény közel [X])" },
        { "Veggiepedia_NoBuffs", "Nincsenek elérhető buffok" },
        { "Veggiepedia_DefenderPlantWater", "Víz aktiválásához" },
        { "Veggiepedia_AttackType", "Támadás:" },
        { "Veggiepedia_DefenseAbility", "Képesség:" },
        { "Veggiepedia_Ranged", "Távolsági" },
        { "Veggiepedia_Melee", "Közelharc:" },
        { "Veggiepedia_RangedAttack", "Távolsági támadás" },
        { "Veggiepedia_MeleeAttack", "Közelharci támadás" },
        { "Veggiepedia_Payback", "Payback" },
        { "Veggiepedia_Heal", "Gyógyítja a szomszédos növényeket" },
        { "Veggiepedia_Slow", "Lassítja az ellenséget" },
        { "Veggiepedia_ScaresEnemies", "Megijeszti az ellenséget" },
        { "Veggiepedia_SpawnsCritters", "Veszedelmes állatokat hoz létre" },
        { "Veggiepedia_LockedVegetable", "Keresse meg ezt a zöldséget, hogy többet tudjon meg róla" },
        { "Veggiepedia_LockedEnemy", "Győzz le egy ellenséget ebből a fajtából, hogy többet tudj meg róla." },
        { "Veggiepedia_LockedBoss", "Győzz le egy ilyen főnököt, hogy többet tudj meg róla." },
        { "Veggiepedia_Special", "Különleges:" },
        { "Veggiepedia_NoSpecial", "---" },
        { "Veggiepedia_SpawnTag", "Termelődik:" },
        { "Veggiepedia_SpecialSpawn", "Spawns [X]" },
        { "Veggiepedia_SpecialSpawnEggs", "Tojásokat hoz létre, amelyek kikelnek [X]" },
        { "Veggiepedia_Speed", "Sebesség:" },
        { "Veggiepedia_House", "House" },
        { "Veggiepedia_Campfire", "Tábortűz" },
        { "Veggiepedia_CampfireText", "Tábortűz közelében található." },
        { "Veggiepedia_Spawn", "Szaporodnak" },
        { "Veggiepedia_Buff_DoubleDrops", "Dupla cseppek" },
        { "Veggiepedia_Buff_DoubleAim", "Dupla lövés" },
        { "Veggiepedia_Buff_MoreHP", "Több HP" },
        { "Veggiepedia_Buff_DoubleSpeed", "Dupla sebesség" },
        { "Veggiepedia_Nourishment", "Éhség helyreállítva: [X]" },
        { "Veggiepedia_NourishmentNoNumber", "Éhség helyreállítva:" },
        { "Veggiepedia_AddExperience", "Tapasztalat: [X]" },
        { "Veggiepedia_MovSpeedBuff", "Mozgássebesség buff" },
        { "Veggiepedia_AttackBuff", "Sebzés buff" },
        { "Veggiepedia_Currency", "Misztikus valuta" },
        { "Veggiepedia_RandomVeg", "Véletlenszerű zöldség" },
        { "Veggiepedia_MoreInfo", "További információ" },
        { "Veggiepedia_Biome", "Biome" },
        { "Veggiepedia_AttractedBy", "Csalogatva" },
        { "Veggiepedia_SpawnsVines", "Indákat nevel" },
        { "DroplingPlant", "Cseppentő növény" },
        { "Scallion", "Skullion" },
        { "ScallionSeed", "Skullion mag" },
        { "ScallionDesc", "Ezek a vékony, zöldes színű csírák gyakran szolgálnak a kis jószágok táplálékának alapjául. Erdély egyik népszerű ételéről kapták a nevüket, és ezek a csírák nagyon keresettek a koponya-skalpár törzsek körében. Gyorsan termeszthetőek, könnyen karbantarthatóak, de önmagukban nem nyújtanak sok táplálékot." },
        { "ScallionPlant", "Koponyacserje" },
        { "Wolfsbane", "Farkasbab" },
        { "WolfsbaneSeed", "Farkasbab mag" },
        { "WolfsbaneDesc", "Magas szárral és lágy lila szirmokkal rendelkező virágok, amelyek jellegzetesen édes illatot árasztanak. Intenzív illatuk miatt ellenállhatatlanok még az erős szaglással rendelkező húsevők, például a vérfarkasok és a farkasbabok számára is, akiket gyakran találni, amint ezeket a virágokat karmolják, hogy kiszabadítsák az illatos nektárt." },
        { "WolfsbanePlant", "Farkasbab virág" },
        { "Cactus", "Kaktuszok" },
        { "CactusSeed", "Kaktuszok magja" },
        { "CactusDesc", "Ezek a természet által a hosszabb szárazság elviseléséhez alkalmazkodott, tüskés leveleik miatt fenyegetően nézhetnek ki, de érési fázisukban tökéletesen ehetőek. Érésük után azonban olyan átalakuláson mennek keresztül, amely alapvető érzékenységet és borzasztóan goromba viselkedést kölcsönöz nekik." },
        { "CactusPlant", "Kaktuszok növény" },
        { "Eggplant", "Eggling" },
        { "EggplantSeed", "Eggling mag" },
        { "EggplantDesc", "Ezek a gyenge kinézetű növények nagy, lila, lédús gyümölcsöket tartanak, amelyek végül a saját súlyuk alatt lehullanak, és vékony héjuk felreped, hogy kiszabadítsák túlméretezett magjaikat. Gyakran gúnyolódnak az ilyen gyümölcsökre emlékeztető fejformájuk miatt, az Egguardóknak szokásuk, hogy ezeket a növényeket látásra felgyújtják." },
        { "EggplantPlant", "Eggling növény" },
        { "Lemon", "Lemonee" },
        { "LemonSeed", "Lemonee mag" },
        { "LemonDesc", "Ennek a fának a mélykék levelei és kontrasztos sárga gyümölcsei rendkívül vonzóvá teszik a legtöbb növényevő számára, de a gyümölcs vastag héja az, ami természetes gyógyító tulajdonságokat tartalmaz mind a fájó torok, mind a szomorú lelkek számára, ezért gyakran találsz Leemonapeseket, akik fenyegető hámozóikat e fák körül adják meg." },
        { "LemonPlant", "Citromfa" },
        { "GreenApple", "Grannling" },
        { "GreenAppleSeed", "Grannling mag" },
        { "GreenAppleDesc", "Az e robusztus fákon megjelenő élénk színű gyümölcsök a repülő élőlények örömére szolgálnak, amelyek könnyedén elérik a legmagasabb és legédesebb gyümölcseit. Sajnos sütve vagy főzve is pompásak, ezért a törzsi törpe matriarchák, más néven Pigmasok gyakran találhatók a vadonban, akik ijesztő villákat adnak ki magukból, és készen állnak arra, hogy beledöfjenek ebbe a csemegébe." },
        { "GreenApplePlant", "Grannling fa" },
        { "FlyTrapMelee", "Fangmaw" },
        { "FlyTrapMeleeSeed", "Fangmaw mag" },
        { "FlyTrapMeleeDesc", "Sötét mágiával átitatott kegyetlen szőlőnövény. Hajlamos az indokolatlan csámcsogásra. Amíg öntözik, rövidtávon közelharci támadásokkal védi a termést." },
        { "FlyTrapRanged", "Vinemaw" },
        { "FlyTrapRangedSeed", "Vinemaw mag" },
        { "FlyTrapRangedDesc", "Egy csoport éleslövészetű, sötét mágiával átitatott szőlőnövény. Amíg öntözik, közepes távolságból távolsági lövedékekkel védi a termést." },
        { "Vinecrow", "Vinecrow" },
        { "VinecrowSeed", "Vinecrow Seed" },
        { "VinecrowDesc", "Sötét mágiával átitatott huncut szőlővessző. Ne hagyd, hogy megtévesszen, ez valójában csak egy kalapot viselő növény. Amíg öntözik, a körülötte lévő rövid területen belül elijeszti az ellenséget." },
        { "Hourgrass", "Hourgrass" },
        { "HourgrassSeed", "Hourgrass mag" },
        { "HourgrassDesc", "Jellegzetes homokóra alakú virágai adják a nevét, és egyben az okát annak, hogy a kecskebogarak annyira kíváncsiak az egyébként érdektelen növényzetre. E virágok illata képes a misztikus kecskerágókat olyan dühvel őrületbe kergetni, amelyet csak úgy lehet kioltani, ha megeszik a szárát, vagy úgy lehet beteljesíteni, ha mágikus botjaikkal elégséges mennyiségű állatot zúznak szét." },
        { "HourgrassPlant", "Homoktövis virág" },
        { "Crowberry", "Crowberry" },
        { "CrowberrySeed", "Varjasbogyó mag" },
        { "CrowberryDesc", "Ezek a szeszélyes bokrok igen gyakori látványt nyújtanak Erdély földjein, egyesek úgy vélik, hogy egy magasabb rendű méh szánalmának megnyilvánulása e világ éhező és alultáplált emberei iránt. Bőségüknek és könnyű hozzáférhetőségüknek köszönhetően sok olyan lelket mentettek meg, aki felkészületlenül merészkedett az új hajnalba." },
        { "CrowberryPlant", "Varjas bokor" },
        { "Soulstone", "Lélekkő" },
        { "SoulstoneSeed", "Lélekkő mag" },
        { "SoulstoneDesc", "Bár ennek a virágnak a fenséges címerpajzsai és impozáns formái csodálatra méltóak, a bíborvörös, lüktető kristályok azok, amelyek rendkívül ritka és abszurd módon értékes árucikké teszik őket bárki számára, aki hajlamos a sötét művészetekre. Ezek a drágakövek a lélek élő megtestesülése, ezért vonzódnak annyira a lélekkaparóként ismert örök kapuőrök a hatalmukhoz." },
        { "SoulstonePlant", "Lélekkő virág" },
        { "Broodvine", "Broodvine" },
        { "BroodvineSeed", "Broodvine mag" },
        { "BroodvineDesc", "Egy sötét mágiával átitatott, borzalmas szőlőnövény. Öntözés közben apró csemetéket nevel, amelyek távolról védik a termést." },
        { "BroodvinePlant", "Broodvine növény" },
        { "CoffinBeans", "Coffin Beans" },
        { "CoffinBeansSeed", "Coffin Beans Seed" },
        { "CoffinBeansDesc", "A sötét mágia rajongóinak különleges csemegéje, ezek a különös babok csak használt koporsókon, kiöblítetlen urnákon vagy különösen ropogós kenyérpirítókon nőnek." },
        { "CoffinBeansPlant", "Koporsóbab csíra" },
        { "RedHotKillyPeppers", "Killy bors" },
        { "RedHotKillyPeppersSeed", "Killy bors mag" },
        { "RedHotKillyPeppersDesc", "Azért kapta a nevét, hogy a bölcseknek figyelmeztetésül, a sajnos bátraknak pedig kihívásul szolgáljon. E példány egyetlen levelének elfogyasztása köztudottan jótékony hatással van az ember jellemére, de ennél több elfogyasztása biztos módja annak, hogy valóban vörös, csípős és eléggé killynek találja magát." },
        { "RedHotKillyPeppersPlant", "Killy bors növény" },
        { "Slimervine", "Slimervine" },
        { "SlimervineSeed", "Slimervine mag" },
        { "SlimervineDesc", "Sötét mágiával átitatott nyálkás szőlőnövény. Amíg öntözik, a termésedet úgy védi, hogy nagy távolságból lassító nyálkát köpköd." },
        { "SlimervinePlant", "Slimervine Növény" },
        { "Thornmaw", "Thornmaw" },
        { "ThornmawSeed", "Tövismag" },
        { "ThornmawDesc", "Egy erős, sötét mágiával átitatott szőlőnövény. Öntözés közben a közelben lévő ellenséget kigúnyolja, és visszaveri a támadókra a sebzést." },
        { "ThornmawPlant", "Tüskésfű Növény" },
        { "FeeshBeans", "Feesh bab" },
        { "FeeshBeansSeed", "Feesh Bab mag" },
        { "FeeshBeansDesc", "Egy kifejezetten büdös növény, amely valami olyan szellős illatáról ismert, amit csak úgy lehet leírni, mint frissen mikróban sült tengeri élőlények. Állítólag jól illik a chipshez." },
        { "FeeshBeansPlant", "Feesh Bab növény" },
        { "Garleek", "Garleek" },
        { "GarleekSeed", "Garleek Mag" },
        { "GarleekDesc", "Gyógyszerek és mágikus főzetek népszerű összetevője, íze köztudottan elvonja a vámpírok figyelmét. Mivel azonban a vámpírok nem gyakran lebegnek zöldségeket zabálva, a legtöbben úgy vélik, hogy ez csak mítosz." },
        { "GarleekPlant", "Garleek növény" },
        { "Wackolantern", "Wack'o'lantern" },
        { "WackolanternSeed", "Wack'o'lantern mag" },
        { "WackolanternDesc", "A jellegzetes fejszerűségével a Wack'o'lámpást ugyanolyan gyakran használják levesnek, mint amilyen gyakran használják díszítésre Mindenszentekkor." },
        { "WackolanternPlant", "Wack'o'lantern növény" },
        { "RootyFrooty", "Rooty-Frooty" },
        { "RootyFrootySeed", "Gyökeres-gyökeres mag" },
        { "RootyFrootyDesc", "Egy káosszal átitatott fa, amely képes véletlenszerű zöldségeket termeszteni. Ne bámuld túl sokáig a Káoszt, nehogy a Káosz visszabámuljon rád." },
        { "RootyFrootyPlant", "Gyökeres-gyökeres fa" },
        { "Dartvine", "Dartvine" },
        { "DartvineSeed", "Dartvine Seed" },
        { "DartvineDesc", "Sötét mágiával átitatott agresszív szőlőnövény. Amíg öntözik, nagyon nagy távolságból távoli lövedékekkel védi a termést." },
        { "Poppycorn", "Pipacskukorica" },
        { "PoppycornSeed", "Mákos kukorica mag" },
        { "PoppycornDesc", "Egy különösen színes növény, amely arról ismert, hogy erős nyomás vagy hő hatására spontán meggyullad. A teljesen kifejlett mákvirágokat végül a Cornycobok szedik le, és alsóruhaként viselik." },
        { "PoppycornPlant", "Poppycorn növény" },
        { "Marshomellow", "Marsh'o'mellow" },
        { "MarshomellowSeed", "Marsh'o'mellow Mag" },
        { "MarshomellowDesc", "Ezek a gyümölcsillatú zamatos virágok rendkívül ritka csemege, csak Erdély mocsaraiban találhatóak. Állítólag máglyán sütve antidepresszáns hatású." },
        { "MarshomellowPlant", "Marsh'o'mellow Virág" },
        { "Nursevine", "Nursevine" },
        { "NursevineSeed", "Nursevine mag" },
        { "NursevineDesc", "Sötét mágiával átitatott, ápoló szőlőnövény. Öntözés közben meggyógyítja a szomszédos növényeket, valahányszor egy ellenséget legyőznek a közelben." },
        { "Hellvine", "Hellvine" },
        { "HellvineSeed", "Hellvine Seed" },
        { "HellvineDesc", "Egy szokatlanul harcias szőlőnövény, amely képes perzselő lángokat és sértő megjegyzéseket is köpni az ember külsejére." },
        { "WaterItem", "Víz" },
        { "WoodItem", "Fa" },
        { "StoneItem", "Kő" },
        { "PlankItem", "Plank" },
        { "SoulPlankItem", "Soulplank" },
        { "BrickItem", "Tégla" },
        { "SoulBrickItem", "Soulbrick" },
        { "SoulDustItem", "Souldust" },
        { "SoulScrapItem", "Soulscrap" },
        { "BaitItemCommon", "Old Crapple" },
        { "BaitItemCommonDesc", "A <color=#006eff>közös</color> apró rágcsálók és halhatatlan vízi lények számára egyaránt. C'thul, a tengerfenék ura is megetetheti." },
        { "BaitItemUncommon", "Penészes pirítós" },
        { "BaitItemUncommonDesc", "Egy <color=#9e00ff>nem gyakori</color> értékes baktériumok nem mindennapi forrása. C'thulnak, a tengerfenék urának adható." },
        { "BaitItemRare", "Rohadt Temato" },
        { "BaitItemRareDesc", "A <color=#ff7d00>ritka</color> csemege a Krakenek és az ősi istenek körében. C'thulnak, a tengerfenék urának adható." },
        { "MysteryBox", "Undertide Barrel" },
        { "MysteryBoxDesc", "C'thul, a tengerfenék ura által jutalmazott ajándékokat tartalmaz." },
        { "CarnivalBoxSingle", "Rejtélyes doboz" },
        { "CarnivalBoxSingleDesc", "Rejtélyes ajándékokat tartalmaz!" },
        { "CarnivalBoxStack", "Rejtélyes doboz x15" },
        { "CarnivalBoxStackDesc", "15 rejtélyes doboz, amelyek még több rejtélyes ajándékot tartalmaznak!" },
        { "CarnivalBossBox", "Boss-in-a-Box" },
        { "CarnivalBossBoxDesc", "Vigyázz, mit kívánsz!" },
        { "CarnivalTicket", "Karneváli jegy" },
        { "CarnivalTicketDesc", "Játékra költhető vagy Mystery Boxokra váltható a Káosz Karneválján!" },
        { "CarnivalInvitation", "Karneváli meghívó" },
        { "CarnivalInvitationDesc", "Szeretettel meghívunk a Káosz Karneváljára. Belül jegyek!" },
        { "Boulder", "Boulder" },
        { "WoodenBox", "Fadoboz" },
        { "LargeWoodenBox", "Nagy fadoboz" },
        { "PieceOfBrokenStatue", "Halas szobor" },
        { "SinkedShipPlank", "Süllyedt hajó deszka" },
        { "TinCan", "Bádogdoboz" },
        { "PlasticWaterBottle", "Vizes palack" },
        { "SmallStackOfStone", "Kis kőhalom" },
        { "MediumStackOfStone", "Kőhalom" },
        { "BigStackOfStone", "Nagy kőhalom" },
        { "MediumStackOfWater", "Víztömeg" },
        { "BigStackOfWater", "Nagy halom víz" },
        { "SmallStackOfWood", "Kis fa halom" },
        { "MediumStackOfWood", "Fakupac" },
        { "BigStackOfWood", "Nagy halom fa" },
        { "CurrencyItem", "Lélekkő" },
        { "DarkCrystalItem", "Sötét kristály" },
        { "HUD_GoNight", "Öleld át az éjszakát" },
        { "HUD_GoDay", "Öleld át a nappalt" },
        { "HUD_DayWeek", "Nap [D], Hét [W]" },
        { "HUD_XP", "XP" },
        { "HUD_EnemiesRemaining", "MARADT ELLENSÉGEK" },
        { "HUD_Hold", "Tart" },
        { "HUD_Quests", "Küldetések" },
        { "HUD_Rewards", "Jutalmak:" },
        { "HUD_Skills", "Képességek" },
        { "HUD_Player1", "P1" },
        { "HUD_Player2", "P2" },
        { "HUD_NoWater", "NINCS ELÉG VIZED..." },
        { "HUD_NoThirst", "Túl éhes vagy ahhoz..." },
        { "HUD_NoSeeds", "Nincsenek magjaid..." },
        { "HUD_NoMaterials", "Nincs elég alapanyagod..." },
        { "HUD_NoDrops", "Az erőforrások kimerültek" },
        { "HUD_NoEnemies", "Hallod, hogy az erdő élőlényei elszaladnak..." },
        { "HUD_NoCurrency", "Nincs elég léleköved..." },
        { "HUD_NewQuest", "Új küldetés!" },
        { "HUD_QuestUpdated", "Frissített küldetés!" },
        { "HUD_QuestCompleted", "Küldetés befejezve!" },
        { "HUD_Tutorial_Close", "Megvan!" },
        { "HUD_Tutorial_Yay", "Hurrá!" },
        { "HUD_Coop_ChangeTime_Waiting", "Várjuk a Co-Op inputot..." },
        { "HUD_Coop_ChangeTime_Hold_Night", "Várjatok [X] hogy átölelje az éjszakát!" },
        { "HUD_Coop_ChangeTime_Hold_Day", "Hold [X] hogy átölelje a nappalt!" },
        { "HUD_GettingHungry", "Kezdesz éhes lenni..." },
        { "HUD_GettingReallyHungry", "Kezdesz nagyon éhes lenni..." },
        { "HUD_GettingExtremelyHungry", "Kezdesz nagyon éhes lenni..." },
        { "HUD_AlmostFainted", "Majdnem elájultál..." },
        { "HUD_Fainted", "Elájultál, és az éjszaka már a nyakadon van!" },
        { "HUD_CantConsume", "Nem tudod elfogyasztani ezt" },
        { "HUD_SunRinsing", "A nap felkel..." },
        { "HUD_CantDoThatYet", "Még nem tudod megtenni." },
        { "HUD_NoCarnivalTickets", "Nincs elég karneváli jegyed..." },
        { "HUD_NoDarkCrystals", "Nincs elég sötét kristályod..." },
        { "HUD_CarnivalBossBoss", "A Torkos megszökött. Legközelebb több szerencsét!" },
        { "HUD_CarnivalInviteWrongDay", "A karnevál zárva van, próbáld meg holnap újra!" },
        { "HUD_CarnivalInviteNight", "A karnevál éjszaka zárva van!" },
        { "HUD_CarnivalInviteAlreadyHasPortal", "Már van egy aktív portálod a karneválra!" },
        { "HUD_CarnivalInviteAlreadyHasBiomePortal", "Ezt nem teheted aktív portállal!" },
        { "HUD_NewEntryinVeggiepedia", "Új bejegyzés a Veggiepediában!" },
        { "Options_Title", "Beállítások" },
        { "Options_Video", "Videó" },
        { "Options_Sound", "Hang" },
        { "Options_Language", "Nyelv" },
        { "Options_Controls_Title", "Vezérlők" },
        { "Options_Resolution", "Felbontás" },
        { "Options_Quality", "Minőség" },
        { "Options_Quality_Cute", "Aranyos" },
        { "Options_Quality_SuperCute", "Szuper aranyos" },
        { "Options_Scale", "HUD skála" },
        { "Options_ScaleSmall", "Kicsi" },
        { "Options_ScaleNormal", "Normál" },
        { "Options_ScaleLarge", "Nagy" },
        { "Options_Mute", "Hang elnémítása" },
        { "Options_Master", "Fő" },
        { "Options_Music", "Zene" },
        { "Options_Fullscreen", "Teljes képernyő" },
        { "Options_Vsync", "Vsync" },
        { "Options_Close", "Bezárás" },
        { "Options_Back", "Vissza" },
        { "Options_Back_Gamepad", "<sprite name=\"/buttonEast\"> Vissza" },
        { "Options_Close_Gamepad", "<sprite name=\"/buttonEast\"> Bezárás" },
        { "Options_DeleteSlotBack_Gamepad", "<sprite name=\"/buttonWest\"> Slot törlése\r\n<sprite name=\"/buttonEast\"> Vissza" },
        { "Options_ChromaticAberration", "Elmosódott szélek kikapcsolása" },
        { "Options_DisableSmoothCamera", "Sima kamera letiltása" },
        { "Options_Credits", "Készítők" },
        { "Options_Keybind_Attack", "Támadás" },
        { "Options_Keybind_Dash", "Dash" },
        { "Options_Keybind_Inventory", "Leltár" },
        { "Options_Keybind_Skilltree", "Képesség fa" },
        { "Options_Keybind_ZoomIn", "Nagyítás" },
        { "Options_Keybind_ZoomOut", "Kicsinyítés" },
        { "Options_Keybind_Skill", "Képesség" },
        { "Options_Keybind_Interact", "Interakció" },
        { "Options_Keybind_Veggiepedia", "Veggiepedia" },
        { "Options_Keybind_Quests", "Küldetések" },
        { "Options_Keybind_Aim", "Célzás" },
        { "Options_Keybind_Move", "Mozgás" },
        { "Options_Keybind_PrevSeed", "Előző Vetőmag" },
        { "Options_Keybind_NextSeed", "Következő mag" },
        { "Options_Keybind_Pause", "Szünet menü" },
        { "Credits_GameBy", "A Game By" },
        { "Credits_Team", "A csapat" },
        { "Credits_Jordan", "Jordan Vale\r\n<size=45>Art Lead</size>" },
        { "Credits_Morgan", "Morgan Reed\r\n<size=45>Programozási vezető</size>" },
        { "Credits_Taylor", "Taylor Brook\r\n<size=45>UI/UX programozás vezető</size>" },
        { "Credits_Casey", "Casey Lorne\r\n<size=45>Projekt vezető</size>" },
        { "Credits_MoralSupport", "Erkölcsi támogatás" },
        { "Credits_Bala", "Bala (Bullet)\r\n<size=45>Animal de Escritório</size>" },
        { "Credits_GameDesign", "Játéktervezés" },
        { "Credits_LevelDesign", "Szinttervezés" },
        { "Credits_Programming", "Programozás" },
        { "Credits_UserEX", "Felhasználói tapasztalat" },
        { "Credits_Art", "Művészeti rendezés" },
        { "Credits_Concept", "Koncepció és tervezés" },
        { "Credits_UI", "UI & tervezés" },
        { "Credits_Animation", "Animáció" },
        { "Credits_Audio", "Hangkeverés és szerkesztés" },
        { "Credits_Published", "Kiadta" },
        { "Credits_Outsource", "Outsource" },
        { "Credits_Music", "Zene & SFX" },
        { "Credits_Community", "Közösségi menedzsment" },
        { "Credits_SpecialThanks", "Külön köszönet" },
        { "Credits_Thanks", "Köszönjük a játékot!" },
        { "PauseMenu_Title", "Szünet" },
        { "PauseMenu_Resume", "Folytatás" },
        { "PauseMenu_Save", "Játék mentése" },
        { "PauseMenu_BackToMenu", "Mentés és kilépés" },
        { "LevelUpSkill_Title", "Szintlépés!" },
        { "LevelUpSkill_MaybeLater", "Talán később!" },
        { "SkullyBossNameDesc", "Skully, Drakula egyik komor tábornoka, a Skullkers és az elveszett lelkek örök seregének parancsnoka." },
        { "BugbugBossNameDesc", "Bugbug, a csúszómászók királya és most Drakula egyik kedvenc háziállata. Falánk éhségét csak az a vágya múlja felül, hogy még több rokonát nemzze." },
        { "GrovekeeperBossNameDesc", "A hatalmas Grove Keeper, egykor a természet és a kedvesség példaképe, ma már csak önmagának puszta héja Drakula kegyetlen parancsainak markában. Óvakodj mérgező indáitól." },
        { "SandrhinoBossNameDesc", "A mitikus Sandrhino, egy éteri lény, amely egyformán vad, erős és poros. Bosszantóan hajlamos szaporodni, ha méltó ellenféllel kerül szembe." },
        { "HogriderBossNameDesc", "Hog Rider, a kegyetlen. Ez a durva ork-bőrű olyannyira elsajátította a vadállatlovaglás művészetét, hogy a vérfarkasok és a disznófarkasok egyaránt elfogadják vezető szerepét, mint alfamalacot." },
        { "ElCapitanBossNameDesc", "Az északi tengerek mitikus csapásaként ismert El Capitan gyilkosok, csavargók és bőrbe öltözött divatbakik vegyes csapata felett uralkodott." },
        { "YeetusBossNameDesc", "Nem tévesztendő össze a közönséges jetivel, ez a kegyetlen vadállat a furcsa szülési rituáléiról ismert, amelyek többnyire abból állnak, hogy újszülöttjüket a magasba dobálják a levegőbe." },
        { "DraculaBossNameDesc", "A Sötétség Pátriárkája, a Sanguinary King, az Árnyak Mestere... vagy ahogyan nagyon rövid zenei karrierje alatt ismerték, Lil' D." },
        { "GluttonBossNameDesc", "Igor, a csínytevés torkos ura. Drakula legidősebb testvére és a Káosz Karneváljának örökös házigazdája." },
        { "MatriarchBossNameDesc", "A Sötétség Matriarchája, a perzselő lángból született, a káosz ura. Anyaként is ismert." },
        { "ImpNameDesc", "Az Impek minden hatalmas Sötét Nagyúr seregének magját alkotják. A démonivadékok egy olyan formája, amely képes elsöprő kegyetlenségre, fondorlatos ármánykodásra és gyilkos cselszövésekre." },
        { "CactoosNameDesc", "A kaktuszok a kaktusz növény kiforrott és némileg érző változata. Bár még mindig növénynek számítanak, ezeknek a jószágoknak a hozzáállása nagyon hasonlít az állatias védekezéshez fiatalabb, fejletlen társaikkal szemben." },
        { "CactoosCampNameDesc", "A kaktuszok vadon élő megfelelője, sokkal szelídebb hozzáállással más élőlényekkel szemben, és sznob szemlélettel az értelmetlen, éretlen változatokkal szemben." },
        { "EgglingNameDesc", "Az Egguardók mélységesen bizonytalan jószágok, akik nem bírják elviselni, hogy a fejük formáját gyakran összehasonlítják egy Egglingével. Bár hagyományos frizuraválasztásuk nem segít az ügyükön, frusztrációjukat gyakran a növények felgyújtásával vezetik le." },
        { "EgglingCampNameDesc", "Az Egguardo vadon élő megfelelője, általában kevésbé bizonytalan a fejformájával kapcsolatban, ezért kevésbé agresszív." },
        { "GrannlingNameDesc", "A pigmák első látásra ártalmatlannak tűnhetnek, de közismerten megtámadják a rokonokat és az idegeneket egyaránt egy ősi kínzási technikával, amelyet általában úgy ismernek, hogy újratöltöd a tányért, mielőtt befejeznéd, ami a túltáplálás miatt lassú, fájdalmas halálhoz vagy legalábbis egy meglehetősen hosszadalmas emésztéshez vezet." },
        { "GrannlingCampNameDesc", "A pigma vad megfelelője, kevésbé hajlamos a családi vacsorák törpe hagyományaira, és nem annyira hajlamos arra, hogy villaszerű fegyverével leszúrjon téged." },
        { "LemoneeNameDesc", "A leemonapék a vérszívó főemlősök egy furcsa faja, amely rákapott a délutáni teák ízére, ami erősen ellentmond egyébként vad táplálkozási szokásaiknak. A kézügyességük majomfélékhez képest valóban figyelemre méltó, különösen, ami a rendkívül hatékony gyümölcshámozóikat illeti." },
        { "LemoneeCampNameDesc", "A Leemonape vadon élő megfelelője, amely ugyancsak kevésbé hajlamos a vérszívásra és a délutáni teázásra." },
        { "SkullionNameDesc", "Alacsony termetük miatt a koponyaskalpárok gyakran alkotnak kis törzseket, amelyek osztoznak az állati koponyák és a koponyalevesek primitív szeretetében. A közhiedelemmel ellentétben nem a saját koponyájukat skalpolják, hanem helyette az őseik koponyáját viselik rögtönzött sisakként." },
        { "SkullionCampNameDesc", "A Skull-Scalperek vad megfelelője, aki a törzsi életmódról és az alkalmi Skullion-levesekről lemondva a szocializálódás és a tábortűzparti kedvéért." },
        { "WolfsbeanNameDesc", "A farkaskutyák mindig falkában utaznak, hogy leigázzák zsákmányukat. A karmaik nem különösebben élesek, de az agyaraik egy ősi átkot hordoznak, amely képes bármilyen állatot a falkájuk tagjává változtatni, bár az ebből eredő átalakulások gyakran kiszámíthatatlanok és nevetségesen néznek ki, mint például a wereduckok és a békakutyák." },
        { "WolfsbeanCampNameDesc", "A farkaskutya vad megfelelője, aki úgy döntött, hogy más fajokkal együtt csatlakozik egy falkához, és általában megtartja magának az agyarait." },
        { "ImplingNameDesc", "Az Implingek az Imp-félék egy alacsonyabb rendű formája, akiket örökre köt a Sötét Nagyúr iránti elkötelezettségük, valamint a homályos eszük." },
        { "BuglingNameDesc", "Buglings are the skittering spawn of BugBug’s foul eggs. While small and seemingly harmless on its own, they quickly become an overwhelming threat when faced in large numbers." },
        { "GoateeNameDesc", "A kecskegidák szeszélyes faj, fejlett intelligenciával és a mágikus művészetekre való hajlammal, bár táplálkozási szokásaik és az órarágó okozta falánkságuk miatt gyakran elvetik őket, mint fűimádó hippiket." },
        { "GoateeCampNameDesc", "A kecskebéka vad megfelelője, ugyanolyan nagyra értékeli a mágiát és a füvet, de leginkább annak gáznemű formáit." },
        { "SoulreaperNameDesc", "A Lélekkaparók valóban ironikus nevet kaptak, mivel ők maguk is egy-egy hatalmas lélek megnyilvánulása, mindannyian örökre szolgaságra kötelezve a holtak zord birodalmának kapuőreiként. Ezek a hatalmas lények állítólag nem engedelmeskednek másnak, csak áldozatuk lelkének hívó szavának, de vannak olyan pletykák, hogy egy ősi sötét varázsló a múltban képes lehetett parancsolni nekik." },
        { "UndertakersNameDesc", "Az Undertakerek egy ősi madárfaj, amely mindig is különös módon nagyra értékelt minden morbid, hátborzongató és vasárnap esti birkózást." },
        { "HotheadsNameDesc", "A forrófejűek a piromancia iránti mélységes elismerésükről, kiemelkedő fájdalomtűrésükről, tagadhatatlanul szörnyű indulatukról és nagyszerű zenei ízlésükről ismertek." },
        { "LeeknessMonsterNameDesc", "A leghosszabb idők óta a Leekness-szörnyeket egy népszerű mítoszhoz kötik, amelyben egy tó és egy furcsa sziluett szerepel. Ez a mítosz azóta eloszlott, mivel az emberek rájöttek, hogy csak távolról fotózták le a büdös nyelvüket." },
        { "MermanjoNameDesc", "Félig ember, félig hal, csakhogy tényleg ők húzták a rövidebbet, hogy melyik felét tartsák meg." },
        { "Wack'o'sNameDesc", "A Wack'o-k vérszomjas, őrült szemű, robbanékony személyiségükről ismertek, valamint arról, hogy szeretnek hosszú sétákat tenni a tengerparton." },
        { "CornycobNameDesc", "Rendkívül változékony faj, heves viták során könnyen robbanásszerű reakciókra sarkallják őket. A Cornycobok arról ismertek, hogy spontán módon több kisebb formára, úgynevezett Cornypopsra hasadnak." },
        { "FrootlingNameDesc", "Kiszámíthatatlan faj, amely egyformán vonzódik a sötét mágiához és a fényes tárgyakhoz, a Frootlingok hevesen hódolnak a Káosz imádatának és a túlságosan összetett napszemüvegeknek." },
        { "MellowNameDesc", "A testsúlyuknyi Marsh'o'mellows elfogyasztása után tanúsított viselkedésükről kapták a nevüket, és ezek a lógó lények valójában elég agresszívek, amíg nem laknak jól. Színes bőrszínük egyrészt a megszorító étrendjükben található természetes pigmenteknek, másrészt az általa okozott állandó emésztési zavaroknak köszönhető." },
        { "BatNameDesc", "Félig denevér, félig farkas, félig vámpír, és egyáltalán nem tudja, hogyan működik a matematika." },
        { "BeetleNameDesc", "GubGubs are colorful critters that share a lot of similarities with most ancient species of beetles, with the exception of those found on a particular shade of yellow submarines." },
        { "FrostlingNameDesc", "A majdnem olyan vastag bundájukkal, mint az eszük, a Frostlingek jól felkészültek a havas időjárásra, a zord körülményekre és a spontán hógolyócsatákra egyaránt." },
        { "GhostavoNameDesc", "Az egykor kegyetlen csirkefogók szedett-vedett csoportja, a Ghostavos ma már elveszett lelkekként járja a vidéket, és gyakran dicsérik őket átláthatóságukért." },
        { "HoglingNameDesc", "Az Erdély vadászterületein elterjedt törzs, a Raiderek egyformán veszélyt jelentenek az ártatlan járókelőkre, az apró jószágokra és a védtelen hűtőszekrényekre." },
        { "NecroskullyNameDesc", "A gyakran elírásnak vélt Nekrominkerek valójában szokatlan rituális gyakorlataik miatt érdemelték ki a nevüket, amelyek többnyire darált koponyákból és gyümölcssalátákból állnak." },
        { "SandGolemNameDesc", "Ezek a mogorva, terjedelmes alakok a legmeredekebb dűnéken és a legszárazabb sivatagokban is megtalálhatók, de az ilyen zord körülmények eléggé bunkóvá tehetik az embert, különösen homokviharok idején." },
        { "TreeEntNameDesc", "Bár bonyolult földalatti alagútrendszereken keresztül mozognak, a Treeant valójában leginkább a fával rokon, és nem annyira a hangyákkal." },
        { "SkullyBossNameSpecial", "Különleges: Egy sereg Skullkertet nevel. A Skullkers közvetlenül a házat támadják meg." },
        { "BugbugBossNameSpecial", "Különleges: Számos tojást nevel, amelyekből bogárfiókák kelnek ki. A poloskák közvetlenül megtámadják a házat." },
        { "GrovekeeperBossNameSpecial", "Különleges: Mérgező indákból álló hálót hoz létre, amelyek megpróbálják elérni és megrongálni a házat." },
        { "SandrhinoBossNameSpecial", "Különleges: Sérülés esetén másolatokat hoz létre magából, és a töltés után találat esetén elkábít." },
        { "HogriderBossNameSpecial", "Különleges: Wereboarokat hoz létre és egy töltés után elkábít találat esetén. Agresszívabbá válik, ha a lovas elesik." },
        { "ElCapitanBossNameSpecial", "Különleges: Mimikákat hoz létre, amelyek beleolvadnak a környezetbe. A mimikák közvetlenül a házat támadják." },
        { "YeetusBossNameSpecial", "Különleges: Hógolyókat dobál, amelyek találat esetén elkábítanak. 50% HP vagy annál kevesebb HP esetén közvetlenül a házat támadja." },
        { "DraculaBossNameSpecial", "Különleges: Werebats rajokat hoz létre, amelyek közvetlenül a házat támadják. 50% HP vagy annál kevesebb HP esetén minden alkalommal visszanyeri a HP-ját, amikor egy werebat kárt tesz a házban." },
        { "GluttonBossNameSpecial", "Különleges: Dob egy gömbnyi ambrózt, amely találat esetén szétválik, és egy triót hoz létre, amely megpróbálja etetni a Torkost, és helyreállítani a HP-ját." },
        { "MatriarchBossNameSpecial", "Különleges: Az ujjaival több különböző mintát csettint, amelyek minden más Grimlord egy-egy képességét másolják." },
        { "ImpNameSpecial", "Különleges: Akkor jön létre, amikor a vámpír éhséged eléri a 100-at.%. Közvetlenül megtámadja a házat." },
        { "ImplingNameSpecial", "Különleges: A leggyengébb gonosztevő. Minden éjjel szaporodik." },
        { "BatNameSpecial", "Castle Gardens bennszülött rosszfiú.\r\nKülönleges: immunis a csapdákra." },
        { "BeetleNameSpecial", "Glowbug Forest őshonos rosszfiú.\r\nKülönleges: Ha kikelt, közelről támad." },
        { "FrostlingNameSpecial", "Hóskála Tundra őshonos rosszfiú.\r\nKülönleges: Hógolyókat dobál, amelyek találat esetén elkábítanak." },
        { "GhostavoNameSpecial", "Silverbane Bay őshonos rosszfiú.\r\nKülönleges: Immunis, amíg el nem éri a célpontját." },
        { "HoglingNameSpecial", "Vadászmezők őshonos rosszfiú.\r\nKülönleges: Összeszedi magát, miután a lovasa elesett." },
        { "NecroskullyNameSpecial", "Monastery Graveyard bennszülött rosszfiú.\r\nKülönleges: Skullkerteket hoz létre, amelyek közelről támadnak." },
        { "SandGolemNameSpecial", "Southern Barrens őshonos rosszfiú.\r\nKülönleges: Sérülés esetén saját másolatát hozza létre." },
        { "TreeEntNameSpecial", "Zöld liget őshonos rosszfiú.\r\nKülönleges: A célpontja közvetlen közelében előbújik a földből." },
        { "OverDome_Full", "Lélekgát" },
        { "Biome_HuntsmanGrove", "Zöld liget" },
        { "Biome_MonasteryGraveyard", "Kolostor temető" },
        { "Biome_GlowbugForest", "Glowbug erdő" },
        { "Biome_SouthernBarrens", "Déli puszták" },
        { "Biome_HuntingGrounds", "Vadászterület" },
        { "Biome_SilverbaneBay", "Silverbane-öböl" },
        { "Biome_CastleGardens", "Kastélykertek" },
        { "Biome_SnowscaleTundra", "Hóskála-tundra" },
        { "Biome_HellfirePlains", "Pokoltűz síkságok" },
        { "Biome_CarnivalOfChaos", "A Káosz Karneválja" },
        { "Biome_Select", "Kiválaszt" },
        { "Weather_ClearSkies", "Tiszta égbolt" },
        { "Weather_ClearSkies_Desc", "Egyetlen felhő sincs a láthatáron, stabil időjárás, sem előnyökkel, sem hátrányokkal." },
        { "Weather_Rainstorm", "Esővihar" },
        { "Weather_Rainstorm_Desc", "Az erőteljes esőzések állandóan öntözve tartanak minden mezőt, de a mennydörgések találat esetén elkábíthatnak." },
        { "Weather_DryWinds", "Száraz szél" },
        { "Weather_DryWinds_Desc", "Kemény szél és homokviharok, amelyek miatt extra vizet kell költened a zöldségeidre." },
        { "Weather_FoggyPatch", "Ködös terület" },
        { "Weather_FoggyPatch_Desc", "Sűrű köd, amely csökkenti a látótávolságot, és elrejti előled az ellenséges jelzőket." },
        { "Weather_PlagueOfLocusts", "Sáskajárás" },
        { "Weather_PlagueOfLocusts_Desc", "Egy soha véget nem érő pestis sáskajárás sújtja a növényeidet, minden éjjel 1 pont nem halálos sebzést okozva." },
        { "Weather_BloodMoon", "Véres hold" },
        { "Weather_BloodMoon_Desc", "Egy erőt adó állapot, amely tartósan felerősíti a mozgási sebességedet, de növeli az éhségköltségeidet is." },
        { "Wardrobe_Title", "Szekrény" },
        { "Wardrobe_TitleShop", "Feloldható" },
        { "Wardrobe_Selected", "Kiválasztott" },
        { "Wardrobe_Owned", "Saját" },
        { "Wardrobe_OpenWindow", "Szekrény" },
        { "Wardrobe_Buy", "Jelmez feloldása" },
        { "Wardrobe_Select", "Válassza ki a jelmezt" },
        { "Wardrobe_Costumes_Tab", "Jelmezek" },
        { "Wardrobe_Classes_Tab", "Osztályok" },
        { "Wardrobe_Classes_Level", "Szint [X]" },
        { "Wardrobe_Classes_LevelClass", "Osztály szint [X]" },
        { "Wardrobe_Class_Buy", "Osztály feloldása" },
        { "Wardrobe_Class_Select", "Osztály kiválasztása" },
        { "Default_Costume", "Voltaire köpenye" },
        { "Default_Costume_Desc", "Egy fiatal vámpír öltözéke, amelyet valószínűleg a matriarchájuk választott." },
        { "Ghost_Costume", "Kísértő csepp" },
        { "Ghost_Costume_Desc", "Olcsó választás azok számára, akik trükköket szeretnének bemutatni vagy csemegéket gyűjteni." },
        { "Paperbag_Costume", "BagHead" },
        { "Paperbag_Costume_Desc", "Szükséged lesz hozzá egy táskára?" },
        { "Morgana_Costume", "Morgana" },
        { "Morgana_Costume_Desc", "Egy tagadhatatlanul hóbortos, vegetáriánus vámpírnő." },
        { "Pirate_Costume", "VoltaiRRR" },
        { "Pirate_Costume_Desc", "Yarr matey, errefelé harapdálják a nyakadat!" },
        { "Pumpkin_Costume", "Wack'o Hat'o" },
        { "Pumpkin_Costume_Desc", "A legtöbb faragási baleset nem végződik ilyen jól." },
        { "Unicorn_Costume", "Egyszarvú pulóver" },
        { "Unicorn_Costume_Desc", "Varázslatos jelmez egy varázslatos lénynek. Köszönjük, hogy támogatod a játékot!" },
        { "Morgana_Unicorn_Costume", "Egyszarvú pulóver (Morgana)" },
        { "Morgana_Unicorn_Costume_Desc", "Egy varázslatos jelmez egy varázslatos lénynek. Köszönjük, hogy támogatod a játékot!" },
        { "Pyromancer_Costume", "Pyromancer" },
        { "Pyromancer_Costume_Desc", "Voltaïr, egy lángolóan forró varázsló hitvallással." },
        { "Zoologist_Costume", "Druida" },
        { "Zoologist_Costume_Desc", "Minden erdélyi állat- és növényvilág hatalmas szövetségesének köntöse." },
        { "Default_Class", "Alapértelmezett" },
        { "Default_Class_Desc", "Csak a szokásos, barátságos vámpír a szomszédból!" },
        { "Pyromancer_Class", "Pyromancer" },
        { "Pyromancer_Class_Desc", "Egy vámpír evolúció, amely Voltaire-t lángoló varázslóvá változtatja, erejét távolsági támadásokra és egy perzselő tűzfal képességre összpontosítja, amely képes egyszerre károsítani és megrémíteni minden rosszfiút, aki hozzáér a lángjaihoz." },
        { "Zoologist_Class", "Druida" },
        { "Zoologist_Class_Desc", "Egy vámpír varázslat, amely egyesíti Voltaire-t a Faunával és a Flórával, erejét hatalmas Vinemawák termesztésére és hatalmas lények megidézésére összpontosítva, amelyek mindegyike egyedi képességekkel rendelkezik." },
        { "Alchemy_Title", "Alkímia táblázat" },
        { "Alchemy_Craft", "Barkácsolás" },
        { "Alchemy_OpenWindow", "Alkímia asztal" },
        { "Boons_Title", "Reliquarium" },
        { "Boons_Unlock", "Felold" },
        { "Boons_OpenWindow", "Reliquarium" },
        { "Boons_BoonTitle", "[X] Szint [Y]" },
        { "Boons_BoonTitle_2", "[X]\r\n([Y]/[Z])" },
        { "Boons_BoonLockedByLevel", "Szint szükséges [X] a feloldáshoz" },
        { "Boons_SlotCompleted", "Befejezett" },
        { "Boons_BoonsTab", "Boons" },
        { "Boons_PassivesTab", "Jellemzők" },
        { "Boon_Experience", "Megszerzett tapasztalat" },
        { "Boon_Experience_Desc", "Növeli a megszerzett XP-t [X] szintenként" },
        { "Boon_MovementSpeed", "Mozgás sebesség" },
        { "Boon_MovementSpeed_Desc", "Növeli a mozgás sebességét [X] szintenként" },
        { "Boon_DomeHealth", "Lélekgát találatpontok" },
        { "Boon_DomeHealth_Desc", "Növeli a lélekgátak találati pontjait [X] szintenként" },
        { "Boon_HouseHeart", "Szív kő" },
        { "Boon_HouseHeart_Desc", "Csökkenti a ház HP-jának helyreállítási költségét [X] anyagok" },
        { "Boon_HouseHeart_Desc_1", "Feloldja a szívkövet, hogy a ház HP-ját anyagokkal állítsa helyre." },
        { "Boon_BerryHungerRestore", "Varjasbogyókkal helyreállított éhség" },
        { "Boon_BerryHungerRestore_Desc", "Növeli az éhség helyreállítását [X] szintenként" },
        { "Boon_DroplingSpawnFromPlant", "Droplings Spawned" },
        { "Boon_DroplingSpawnFromPlant_Desc", "Növeli a Droplings Spawned-t [X] szintenként" },
        { "Boon_CurrencyDropped", "Eldobott lélekkövek" },
        { "Boon_CurrencyDropped_Desc", "A lélekövek száma növekszik [X] szintenként" },
        { "Boon_GlobalCooldownReduction", "Globális lehűlés csökkentése" },
        { "Boon_GlobalCooldownReduction_Desc", "A globális lehűlések csökkentése [X] szintenként" },
        { "Boon_GlobalPlantHealth", "Globális növényi egészség" },
        { "Boon_GlobalPlantHealth_Desc", "Növeli a globális növényi egészséget [X] szintenként" },
        { "Boon_ReduceHungerPerDay", "Éhínség csökkentése minden nap" },
        { "Boon_ReduceHungerPerDay_Desc", "Csökkentsd az éhezést minden nap [X] szintenként" },
        { "Boon_IncreaseInventory", "Extra leltár" },
        { "Boon_IncreaseInventory_Desc", "Szintenként +5 résszel bővítheted a leltáradat." },
        { "Boon_IncreaseDropBaits", "C'thul ételek" },
        { "Boon_IncreaseDropBaits_Desc", "Növeli a C'thul Food Dropped értékét [X] szintenként" },
        { "Boon_IncreaseDropResources", "Eldobott építési nyersanyagok" },
        { "Boon_IncreaseDropResources_Desc", "Növeli az eldobott nyersanyagokat [X] szintenként" },
        { "Boon_IncreaseXPCompost", "Extra komposzt XP" },
        { "Boon_IncreaseXPCompost_Desc", "Növeli a kapott komposzt XP-t [X] szintenként " },
        { "Boon_IncreaseAmountWaterFromWell", "Extra víz a kutakból" },
        { "Boon_IncreaseAmountWaterFromWell_Desc", "Növeli a kutakból származó vizet [X] szintenként" },
        { "Boon_IncreaseMaterialsYieldFromConstructions", "Extra anyagok tervrajzokból" },
        { "Boon_IncreaseMaterialsYieldFromConstructions_Desc", "Növeli a tervrajzokból kapott napi anyagokat a következővel [X] szintenként" },
        { "Boon_IncreaseAttackSpeedEyeOfRauson", "Rauson szeme támadási sebessége " },
        { "Boon_IncreaseAttackSpeedEyeOfRauson_Desc", "Rauson szeme támadási sebességének növelése [X] szintenként" },
        { "Boon_IncreaseXpStatues", "Szentély XP buff" },
        { "Boon_IncreaseXpStatues_Desc", "Növeli a szentélyek által buffolt XP-t a következővel [X] szintenként" },
        { "Boon_ReduceHungerCostCompleteConstructions", "Építési költség csökkentése" },
        { "Boon_ReduceHungerCostCompleteConstructions_Desc", "Csökkenti az építési akciók éhségköltségét [X] szintenként" },
        { "Boon_ReduceCostCraftingPlanks", "A deszkák költségének csökkentése" },
        { "Boon_ReduceCostCraftingPlanks_Desc", "Csökkentsd a deszkák készítéséhez szükséges anyagok mennyiségét a következővel [X] szintenként" },
        { "Boon_ReduceCostCraftingBricks", "Csökkentsd a tégla költségét" },
        { "Boon_ReduceCostCraftingBricks_Desc", "Csökkentsd a téglák készítéséhez szükséges anyagok mennyiségét a következőkkel [X] szintenként" },
        { "Boon_Perm_ClassStartingLevel", "Osztály kezdő szintje" },
        { "Boon_Perm_ClassStartingLevel_Desc", "Osztály kezdő szintje\r\n(+3/szint)" },
        { "Boon_Perm_ClassMovementSpeed", "Osztály mozgási sebessége" },
        { "Boon_Perm_ClassMovementSpeed_Desc", "Osztály Mozgássebesség\r\n(+10%/szint)" },
        { "Boon_Perm_ClassExperienceGained", "Az osztály szerzett tapasztalata" },
        { "Boon_Perm_ClassExperienceGained_Desc", "Osztály szerzett tapasztalat\r\n(+5%/szint)" },
        { "Boon_Perm_CrowberriesDropped", "Eldobott varjúbogyók" },
        { "Boon_Perm_CrowberriesDropped_Desc", "Eldobott varjúbogyók\r\n(+1/szint)" },
        { "Boon_Perm_SoulstonesDropped", "Eldobott lélekkövek" },
        { "Boon_Perm_SoulstonesDropped_Desc", "Eldobott lélekkövek\r\n(+1/szint)" },
        { "Boon_Perm_BuildingResourceDropped", "Eldobott építési nyersanyagok" },
        { "Boon_Perm_BuildingResourceDropped_Desc", "Eldobott építési nyersanyagok\r\n(+1/szint)" },
        { "Boon_Perm_ReducedHungerCost", "Csökkentett éhségköltségek" },
        { "Boon_Perm_ReducedHungerCost_Desc", "Csökkentett éhségköltségek minimum 1-ig\r\n(-1/szint)" },
        { "Boon_Perm_ReducedAlchemyCost", "Csökkentett alkímia költségek" },
        { "Boon_Perm_ReducedAlchemyCost_Desc", "Csökkentett alkímiaköltségek\r\n(-1/szint)" },
        { "Boon_Perm_ReducedWardrobeCost", "Csökkentett ruhatári költségek" },
        { "Boon_Perm_ReducedWardrobeCost_Desc", "Csökkentett ruhatári költségek\r\n(-5/szint)" },
        { "HouseHeart_Locked", "Szívkő zárva" },
        { "HouseHeart_Repair", "1 HP helyreállítása" },
        { "HouseHeart_Full", "Szívkő" },
        { "Fishing_toFish", "C'thul táplálására" },
        { "Fishing_toContinue", "a folytatáshoz" },
        { "Composting_All", "Komposztálj minden magot" },
        { "Composting_One", "1 mag komposztálása" },
        { "Composting_Popup", "Komposztált x[X] [Y]! +[W]XP" },
        { "Coffin_Title", "Koporsó" },
        { "Coffin_Embrace_Night", "Alvás" },
        { "Coffin_Embrace_Day", "Alvás" },
        { "ChoiceAfterDeath_Select", "Próbáld újra" },
        { "ChoiceAfterDeath_RestartDay", "Nap Újraindítás" },
        { "ChoiceAfterDeath_RestartWeek", "Restart hét" },
        { "ChoiceAfterDeath_RestartDesc", "Újrajátszás a napról [D], Hét [W]" },
        { "ChoiceAfterDeath_RestartDayXPDesc", "(-) 25% XP elvesztése" },
        { "ChoiceAfterDeath_RestartWeekXPDesc", "(+) 100% XP megtartása" },
        { "ChoiceAfterDeath_RestartDayLootDesc", "(-) 75% zsákmány elvesztése" },
        { "ChoiceAfterDeath_RestartWeekLootDesc", "(-) 25% zsákmány elvesztése" },
        { "ChoiceAfterDeath_Forget", "VÁLASZD A FELEJTÉST" },
        { "ChoiceAfterDeath_DontForget", "EMLÉKEZNI AKARSZ" },
        { "ChoiceAfterDeath_NewText", "Házadat Drakula csatlósai elpusztították.\r\n\r\nKészleted 25%-át elvesztetted, de hatalmad és tapasztalatod tovább növekszik." },
        { "ChoiceAfterDeath_BossRush_Win_MainText", "Gratulálok!\r\n\r\nLegyőzted a legkeményebb kihívást, amit csak rád tudtunk dobni. Őszintén köszönjük, hogy játszottál és támogattad Voltaire The Vegan Vampire-t - valamint azt, hogy idáig eljutottál!\r\n\r\n\r\nMaradjanak élesek az agyaraid, és bőséges legyen a termésed :)\r\n\r\n\r\nEgészségetekre! - A Fenrofen csapata" },
        { "ChoiceAfterDeath_BossRush_Win_Text01", "Ahogy a por leülepszik, Drakula is kételkedik az ifjú herceg döntéseiben.\r\n\r\n\r\n\r\n\r\n" },
        { "ChoiceAfterDeath_BossRush_Win_Text02", "\r\n\r\nEgy új hajnal kel fel, függetlenül a hatalomtól, a sötét mágiától és az előítéletektől.\r\n\r\n\r\n" },
        { "ChoiceAfterDeath_BossRush_Win_Text03", "\r\n\r\n\r\n\r\nVoltaire-t végül nem a sötétség, hanem az elfogadás öleli magához.\r\n" },
        { "ChoiceAfterDeath_BossRush_Loss_Text", "Legyőzték Drakula erői.\r\nLefésülöd a köpenyedet, egy kicsit magasabbra lebegsz, és újra megpróbálod?" },
        { "ChoiceAfterDeath_BossRush_ButtonMenu", "Vissza a menübe" },
        { "ChoiceAfterDeath_BossRush_ButtonDiscord", "Menj a Discordra" },
        { "Constructible_Title", "Blueprints" },
        { "Constructible_Buy", "Blueprint feloldása" },
        { "Constructible_Select", "Tervrajz elhelyezése" },
        { "Constructible_MaterialsRequired", "Szükséges anyagok:" },
        { "Constructible_Well", "Vízkút" },
        { "Constructible_WellDesc", "Megmentett a kút!\r\nA vízkutak meghatározott mennyiségű vizet biztosítanak neked, és minden éjszakai ciklus után automatikusan újratöltődnek." },
        { "Constructible_BatShrine", "Denevér szentély" },
        { "Constructible_BatShrineDesc", "Nem a baseball-féle.\r\nEz a szentély 10%-kal több XP-t ad neked az aktuális térképen található összes forrásból." },
        { "Constructible_CatShrine", "Macska szentély" },
        { "Constructible_CatShrineDesc", "Boldog cica, álmos cica, dorombolj dorombolj dorombolj!\r\nEz a szentély 10%-kal több XP-t ad neked az aktuális térképed minden forrásából." },
        { "Constructible_DogShrine", "Kutya szentély" },
        { "Constructible_DogShrineDesc", "Ki engedte ki a szentélyeket?\r\nEz a szentély 10%-kal több XP-t ad neked az aktuális térképed összes forrásából." },
        { "Constructible_GargoyleStatue", "Rauson szeme" },
        { "Constructible_GargoyleStatueDesc", "Egy nagy szem, szemhéj nélküli, lángba borult.\r\nA Rauson szeme távoli lövedékekkel védi a termésedet." },
        { "Constructible_Mine", "Kísértetjárta bánya" },
        { "Constructible_MineDesc", "Csak bányászd a saját dolgodat. A Haunted Mine minden nap nagy mennyiségű követ biztosít számodra." },
        { "Constructible_Lumbermill", "Kísérteties fűrészmalom" },
        { "Constructible_LumbermillDesc", "Vágj apróra! Egy kísérteties fűrészmalom minden nap nagy mennyiségű fát ad neked." },
        { "Constructible_SoulCollector", "Lélekgyűjtő" },
        { "Constructible_SoulCollectorDesc", "Lelki könyörületet aratni! A Lélekgyűjtő az éjszaka folyamán legyőzött rosszfiúknak Souldust és Soulscrapot ad." },
        { "Constructible_UndertidePortal", "Undertide Portal" },
        { "Constructible_UndertidePortalDesc", "Az Undertide Portal egy Undertide Barrel-t ad neked minden alkalommal, amikor felajánlod a vén szarkafát." },
        { "Constructible_DemonicArchway", "Démoni boltív" },
        { "Constructible_DemonicArchwayDesc", "Ha aktív, a Démoni boltív minden éjjel extra Démoni lélekölőket csalogat ide, amelyek legyőzésükkor Lélektörmeléket adnak." },
        { "MerchantWindow_Title", "Ylga boltja" },
        { "MerchantWindow_Purchase", "Vásárlás" },
        { "EventUI_DaysToLeave", "Elhagy [X] napok" },
        { "CarnivalAlpinista_Title", "Yordelus" },
        { "CarnivalWheelOfFortune_Title", "A szerencsétlenség kereke" },
        { "CarnivalWackomole_Title", "Wack'o'mole" },
        { "CarnivalBroomVroom_Title", "Broom Vroom" },
        { "CarnivalPlinko_Title", "Plonki" },
        { "CarnivalCupMixer_Title", "Rejtőzz és betegeskedj" },
        { "CarnivalBroomVroom_You", "You" },
        { "CarnivalBroomVroom_Speed", "hogy felgyorsítsuk" },
        { "CarnivalBroomVroom_Ready", "KÉSZÜLJETEK!" },
        { "CarnivalBroomVroom_Go", "GYERÜNK!" },
        { "CarnivalBroomVroom_Lose", "ELVESZTETTED!" },
        { "CarnivalBroomVroom_Win", "Te nyertél!" },
        { "CarnivalAlpinista_Roll", "Roll" },
        { "CarnivalAlpinista_Score", "Pontozás" },
        { "CarnivalAlpinista_OneTicket", "Igényeljen 1 jegyet" },
        { "CarnivalAlpinista_ManyTickets", "Igényeljen [X] Jegyek" },
        { "CarnivalCupMixer_Win", "Nyertél!" },
        { "CarnivalCupMixer_Lose", "Vesztettél!" },
        { "CarnivalWackomole_ScoreText", "Eredmény <color=white>8</color> hogy nyereményt kapj!" },
        { "CarnivalWackomole_Click", "Hit" },
        { "CarnivalWackomole_Ready", "KÉSZÜLJ FEL!" },
        { "CarnivalWackomole_Go", "GYERÜNK!" },
        { "CarnivalWackomole_Win", "NYERTÉL!" },
        { "CarnivalWackomole_Lose", "Vesztettél!" },
        { "CarnivalWheelOfFortune_Click", "Stop" },
        { "CarnivalWheelOfFortune_Jackpot", "Jackpot!" },
        { "CarnivalWheelOfFortune_Win", "Te nyertél!" },
        { "CarnivalWheelOfFortune_Lose", "Vesztettél!" },
        { "CarnivalPlinko_Click", "Drop Ball" },
        { "CarnivalTicketWindow_Title", "Ticket Booth" },
        { "CarnivalTicketWindow_Purchase", "Csere" },
        { "Tutorial_Movement_01_KB", "Nyomd meg a W-A-S-D gombot a mozgáshoz" },
        { "Tutorial_Movement_01_GP", "Bal botkormánnyal mozogj" },
        { "Tutorial_Movement_02_KB", "Nyomd meg a SPACEBAR-t a száguldáshoz" },
        { "Tutorial_Movement_02_GP", "Nyomd meg a B-t a száguldáshoz" },
        { "Tutorial_Movement_03", "A varjak leveleket hoznak neked, ha új küldetések állnak rendelkezésre." },
        { "Tutorial_Collect_01", "Gyűjts vizet a cseppek elkapásával" },
        { "Tutorial_Collect_02", "Gyűjts magokat a vadon élő növények rázásával" },
        { "Tutorial_Planting_01", "Tisztíts meg egy mezőt" },
        { "Tutorial_Planting_02", "Ültess el egy magot" },
        { "Tutorial_Planting_03", "Öntözd meg a magot" },
        { "Tutorial_HungerCost_01", "A költséggel megjelölt műveletek az adott összeggel növelik az éhségedet." },
        { "Tutorial_Traps_01_KB", "Nyomd meg az RMB gombot csapdák kihelyezéséhez" },
        { "Tutorial_Traps_01_GP", "Nyomd meg az Y gombot a csapdák elhelyezéséhez" },
        { "Tutorial_Traps_02", "A csapdák működésbe lépésekor az ellenség elkábul" },
        { "Tutorial_Traps_03", "Ha a csapdákat a limiten túl helyezed el, a legrégebbi csapda visszaáll." },
        { "Tutorial_Veggiepedia_01_KB", "Nyomd meg a V gombot a Veggiepedia megnyitásához" },
        { "Tutorial_Veggiepedia_01_GP", "Nyomd meg a D-PAD UP-ot a Veggiepedia megnyitásához." },
        { "Tutorial_Interior_01", "Magok és tárgyak készítése az alkímia asztalnál" },
        { "Tutorial_Interior_02", "Jelmezek és osztályok cseréje a ruhatárban" },
        { "Tutorial_Interior_03", "Boonok és tulajdonságok feloldása a Reliquariumban" },
        { "Tutorial_Soulstones_01", "Léleköveket termeszthetsz, találhatsz, készíthetsz, vagy szerezhetsz küldetésekkel" },
        { "Tutorial_Soulstones_02", "A Reliquarium tulajdonságai állandó fejlődést biztosítanak." },
        { "Tutorial_Compost_01", "A magok komposztálása XP-t ad" },
        { "Tutorial_Compost_02", "Komposztálhatsz egyszerre egy magot, vagy az összes azonos típusú magot egyszerre." },
        { "Tutorial_Sleep_01", "Aludj a koporsódban, hogy elkezdj egy éjszakai ciklust." },
        { "Tutorial_Night_01_KB", "Éjszaka nyomd meg az LMB-t a támadáshoz" },
        { "Tutorial_Night_01_GP", "Éjjel nyomd meg az X-et a támadáshoz" },
        { "Tutorial_Night_02_KB", "Éjszaka nyomd meg az RMB-t a képességed kiválasztásához." },
        { "Tutorial_Night_02_GP", "Éjszaka nyomd meg az Y billentyűt a képességed kiválasztásához." },
        { "Tutorial_Eat_01", "Szüreteld le a zöldségeket, ha teljesen kifejlődtek" },
        { "Tutorial_Eat_02_KB", "Nyomd meg az I vagy a TAB billentyűt a leltár megnyitásához." },
        { "Tutorial_Eat_02_GP", "Nyomd meg a D-PAD LEFT vagy a SELECT gombot a leltár megnyitásához." },
        { "Tutorial_Eat_03", "Fogyassz zöldségeket az éhséged csökkentéséhez." },
        { "Tutorial_Activities_01", "C'thul ajándékokkal jutalmaz, ha eteted." },
        { "Tutorial_Activities_02", "Keress gyanús repedéseket a földön, hogy ásni tudj" },
        { "Tutorial_Activities_03", "Ásás közben kincsesládákat találhatsz." },
        { "Tutorial_HarvestBerries_01", "A bogyók szüretelése remek módja az éhséged leküzdésének." },
        { "Tutorial_Build_01", "Gyűjts anyagokat a mezők megtisztításával, ásással vagy fákba és sziklákba ütközve" },
        { "Tutorial_Build_02", "Keress egy építési telket és válassz egy tervrajzot" },
        { "Tutorial_Build_03", "Helyezd el a szükséges anyagokat az épület befejezéséhez" },
        { "Tutorial_Portal_01", "A portálok csak 7 naponta egyszer jelennek meg" },
        { "Tutorial_Portal_02", "Ha belépsz egy portálra, egy új helyszínre juthatsz el." },
        { "Tutorial_Faint_01", "Elájulhatsz, ha az éhségkorlátodat meghaladóan energiát költesz el" },
        { "Tutorial_Faint_02", "Ha elájulsz, egy éjszakai ciklus kezdődik a túlságosan agresszív ellenségekkel." },
        { "Tutorial_Death_01", "Ha elveszíted a házad, a napod újraindul, de a tapasztalatod nem vész el." },
        { "Tutorial_Death_02", "Úgy érzed, hogy elakadtál? Próbáld meg visszaállítani a képességfádat, és kísérletezz új választásokkal!" },
        { "Tutorial_Well_01", "A vízkutak üresen indulnak, de minden éjszakai ciklus után megtelnek." },
        { "Tutorial_Berry_01", "A varjúbogyó szüretelése ingyenes, és remek módja annak, hogy megfékezd az éhségedet a szorult helyzetben." },
        { "Tutorial_Soulbarrier_01", "A lélekakadályok egy egész mezőcsoportot védhetnek." },
        { "Tutorial_Soulbarrier_02", "Elnyelnek minden kárt, amit a termésük elszenvedne" },
        { "Tutorial_Soulbarrier_03", "A lélekakadályokat lélekkövek segítségével lehet újjáépíteni vagy feltölteni." },
        { "Tutorial_Hunger_01", "Minden végrehajtott művelet éhesebbé teszi Voltaire-t" },
        { "Tutorial_Hunger_02", "Növényeket kell termesztened, betakarítanod és elfogyasztanod, hogy csökkentsd az éhségsávodat." },
        { "EndingMatriarch_01", "Ha minden megvan, az együttérzés a kulcs, amely minden szívet kinyit." },
        { "EndingMatriarch_02", "Ezzel véget ér a történet, de nem kell, hogy ez legyen a vámpírkalandjaid vége!" },
        { "EndingMatriarch_03", "Folytathatod utadat az egyre nagyobb kihívásokkal szemben, vagy bizonyíthatsz egy új játékmódban. Köszönjük, hogy játszottál!" }
    };

    //Use this to cross-reference a string identifier with its respective string
    public static readonly Dictionary<string, string> CharactersEN = new Dictionary<string, string>()
    {
        //CHARACTERS
        { "RewardsName", "Rewards" },
        { "VoltaireName", "Voltaire" },
        { "FrankandSteinName", "Frank and Stein" },
        { "FrankName", "Uncle Frank" },
        { "SteinName", "Uncle Stein" },
        { "MrViktorName", "Mr Viktor" },
        { "SkullyBossName", "Skully" },
        { "BugbugBossName", "BugBug" },
        { "GrovekeeperBossName", "Grove Keeper" },
        { "SandrhinoBossName", "Sandrhino" },
        { "HogriderBossName", "Hogrider" },
        { "ElCapitanBossName", "El Capitan" },
        { "YeetusBossName","Yeetus" },
        { "DraculaBossName", "Dracula" },
        { "GluttonBossName", "Glutton" },
        { "GluttonBossNameCutscene", "IGOR THE GLUTTON" },
        { "MatriarchBossName", "Matriarch" },
        { "MatriarchBossNameCutscene", "The Matriarch" },
        { "ImpName", "Imp" },
        { "CactoosName", "Cactatoos" },
        { "EgglingName", "Egguardo" },
        { "GrannlingName", "Pigma" },
        { "LemoneeName", "Leemonape" },
        { "SkullionName", "Skull-Scalper" },
        { "SkullyMinionsName", "Skullker" },
        { "WolfsbeanName", "Wolfhound" },
        { "ImplingName", "Impling" },
        { "BuglingName", "Bugling" },
        { "GoateeName", "Goatee" },
        { "SoulreaperName", "Soulreaper" },
        { "WareboarsName", "Wereboar" },
        { "UndertakersName", "Undertaker" },
        { "HotheadsName", "Hothead" },
        { "ElCapitansChestName", "El Mimico" },
        { "DraculasBatName", "Werebat" },
        { "FrootlingName", "Frootling" },
        { "LeeknessMonsterName", "Leekness Monster" },
        { "MermanjoName", "Mermanjo" },
        { "Wack'o'sName", "Wack'o" },
        { "CornycobName", "Cornycob" },
        { "CornpopName", "Cornypop" },
        { "MellowName", "Mellow" },
        { "BatName", "Werebat" },
        { "BeetleName", "GubGub" },
        { "FrostlingName", "Frostling" },
        { "GhostavoName", "Ghostavo" },
        { "HoglingName", "Raider" },
        { "NecroskullyName", "Necromincer" },
        { "SandGolemName", "Clayton" },
        { "TreeEntName", "Treeant" },
        { "GluttonMobName", "Ambrose" },
        { "EventGiveBulk_Name", "Elga" },
        { "EventFindPet_Name", "Olga" },
        { "EventMerchant_Name", "Ylga" },
    };

    /// <summary>
    /// Returns the dialog line for stringIdentifier from DialogStrings, which keeps one dictionary
    /// per dialog language. Only EN and PT have dialog cases. Every other code, including FR, DE,
    /// ES and BR that GetUIString serves, lands in default and reads the EN dialog table. With the
    /// saved code "DE", a menu label comes from DE_GameStrings while the dialog beside it comes
    /// from DialogSentencesEN. stringIdentifier must not be null, because Dictionary.ContainsKey
    /// throws ArgumentNullException for a null key.
    /// </summary>
    public static string GetDialogString(string stringIdentifier)
    {
        // The code is fetched fresh on each call rather than cached here, so changing
        // countryIdentifier in the saved options affects the very next lookup. The method
        // therefore needs SaveStateBehaviour.instance and the option objects behind it to be in
        // place before it runs, since CountryIdentifier reads through that whole chain.
        string choiceString = GameStrings.CountryIdentifier();

        // A C# string switch compares with ordinal equality, so only the exact upper-case codes
        // match a case; "pt" or " PT" fall through to default and get EN-table text. A null code
        // also reaches default rather than throwing, because null matches none of the constant
        // cases.
        switch (choiceString)
        {
            // The EN branch returns the same result as default, so listing EN explicitly changes
            // nothing; it only makes the supported code visible next to PT.
            case "EN":
                // The ContainsKey check guards the indexer below, which would throw
                // KeyNotFoundException for an absent key. Together they turn a missing identifier
                // into the marker return instead of an exception.
                if (DialogStrings.DialogSentencesEN.ContainsKey(stringIdentifier))
                {
                    // This is a second hash lookup of the same key. The value comes back exactly
                    // as stored, with any placeholder tokens or tags still in it.
                    return DialogStrings.DialogSentencesEN[stringIdentifier];
                }
                // The marker is returned for any identifier absent from the chosen table, so
                // callers always receive a non-null string and a missing entry appears as this
                // text on screen. The same literal appears in every fall-through of all three
                // lookup methods, so any check for a failed lookup must compare against this exact
                // text.
                return "?!?!?!?!?!?";

            // The PT branch reads DialogSentencesPT only. An identifier that exists in the EN
            // dialog table but not yet in the PT one is not borrowed from EN; it yields the
            // marker, and MissingIdentifiers("PT") reports such keys in its first pass.
            case "PT":
                // Example: with code "PT" and an identifier found only in DialogSentencesEN, this
                // test is false and the call returns "?!?!?!?!?!?". The same identifier under code
                // "FR" returns the EN line through default.
                if (DialogStrings.DialogSentencesPT.ContainsKey(stringIdentifier))
                {
                    return DialogStrings.DialogSentencesPT[stringIdentifier];
                }
                return "?!?!?!?!?!?";

            // Default covers every code without its own dialog case: FR, DE, ES, BR, lower-case or
            // padded variants, an empty string and null. All of them read the EN dialog table.
            default:
                if (DialogStrings.DialogSentencesEN.ContainsKey(stringIdentifier))
                {
                    return DialogStrings.DialogSentencesEN[stringIdentifier];
                }
                // Reached when the identifier is absent from the EN dialog table. Because this
                // branch already uses the EN table, no further fallback exists.
                return "?!?!?!?!?!?";
        }
    }

    /// <summary>
    /// Returns UI text, such as labels, menu entries and item, skill or enemy descriptions, for
    /// stringIdentifier. Six codes have explicit cases. EN reads UI_EN in this class, and FR, DE,
    /// ES, PT and BR each read a table in their own FR_GameStrings, DE_GameStrings, ES_GameStrings,
    /// PT_GameStrings or BR_GameStrings class. Anything else falls to UI_EN. Each branch reads only
    /// its own table, so a key added only to UI_EN shows the marker under the other five codes. A
    /// key must be present in every language table for all languages to display it.
    /// </summary>
    public static string GetUIString(string stringIdentifier)
    {
        // The code is read per call, as in GetDialogString. A lookup made after the saved code
        // changes uses the new table, because nothing in this class holds the previous choice.
        string choiceString = GameStrings.CountryIdentifier();

        // Each string case matches at most one code, so the order of cases does not matter. Adding
        // a language means adding a case and its table here; otherwise its keys are looked up in
        // UI_EN through default.
        switch (choiceString)
        {
            // EN and default read the same table, so an unrecognized code behaves like EN instead
            // of showing markers.
            case "EN":
                // Example: GetUIString("HUD_DayWeek") under EN finds the key and returns its value
                // with [D] and [W] still in place. Filling in day and week numbers is left to
                // whoever calls this method.
                if (UI_EN.ContainsKey(stringIdentifier))
                {
                    // Escaped line breaks stay in the value. For example, UI_EN's
                    // "Boon_Perm_ClassStartingLevel_Desc" arrives as two lines separated by \r\n,
                    // and no normalization happens here.
                    return UI_EN[stringIdentifier];
                }
                // A key absent from UI_EN is absent for every code that resolves to this table,
                // including all unknown codes, so each of them gets the marker for it.
                return "?!?!?!?!?!?";

            // The FR branch reads FR_GameStrings.UI_FR. MissingIdentifiers audits only PT, so a
            // key missing from UI_FR is found only when this lookup returns the marker at run
            // time.
            case "FR":
                // Example: GetUIString("Options_Title") with code "FR" returns
                // UI_FR["Options_Title"] when UI_FR has that key. Otherwise it returns the marker,
                // even though UI_EN holds the key.
                if (FR_GameStrings.UI_FR.ContainsKey(stringIdentifier))
                {
                    return FR_GameStrings.UI_FR[stringIdentifier];
                }
                return "?!?!?!?!?!?";

            // The DE branch follows the same pattern against DE_GameStrings.UI_DE, with no
            // fallback to UI_EN for an absent key.
            case "DE":
                if (DE_GameStrings.UI_DE.ContainsKey(stringIdentifier))
                {
                    // Example: under DE, GetUIString("Credits_Thanks") returns UI_DE's entry for
                    // that key. If UI_DE lacks it, the marker comes back even though UI_EN has the
                    // key.
                    return DE_GameStrings.UI_DE[stringIdentifier];
                }
                return "?!?!?!?!?!?";

            // The ES branch reads ES_GameStrings.UI_ES. A key present only in UI_ES is never
            // reached under any other code, and a key present only in UI_EN shows the marker here.
            case "ES":
                if (ES_GameStrings.UI_ES.ContainsKey(stringIdentifier))
                {
                    return ES_GameStrings.UI_ES[stringIdentifier];
                }
                return "?!?!?!?!?!?";

            // PT is the only UI table that MissingIdentifiers("PT") audits against UI_EN, so its
            // gaps can be listed before they appear on screen as markers.
            case "PT":
                if (PT_GameStrings.UI_PT.ContainsKey(stringIdentifier))
                {
                    return PT_GameStrings.UI_PT[stringIdentifier];
                }
                return "?!?!?!?!?!?";

            // BR is handled only for UI text. GetDialogString and GetCharacterName have no BR
            // case, so a BR code gets BR labels but dialog and character names from the EN tables
            // through their default branches. ReturnLanguage("BR") yields "English".
            case "BR":
                // Example: with code "BR", GetUIString("Inventory_Title") reads
                // BR_GameStrings.UI_BR, while GetCharacterName("VoltaireName") for the same code
                // reads CharactersEN and returns "Voltaire".
                if (BR_GameStrings.UI_BR.ContainsKey(stringIdentifier))
                {
                    return BR_GameStrings.UI_BR[stringIdentifier];
                }
                return "?!?!?!?!?!?";

            // Default gathers every other code, including null, an empty string and wrong casing,
            // and reads UI_EN.
            default:
                if (UI_EN.ContainsKey(stringIdentifier))
                {
                    // Example: a saved code "HU" or "" matches no case, so
                    // GetUIString("Options_Title") returns UI_EN's entry for that key.
                    return UI_EN[stringIdentifier];
                }
                return "?!?!?!?!?!?";
        }
    }

    /// <summary>
    /// Returns a character's display name from CharactersEN or PT_GameStrings.CharactersPT. Names
    /// are kept apart from UI_EN, so a name and its description need two different lookups:
    /// "SkullyBossName" resolves here, while "SkullyBossNameDesc" resolves through GetUIString.
    /// Under EN, swapping them yields the marker, since CharactersEN has no "SkullyBossNameDesc"
    /// and UI_EN has no "SkullyBossName".
    /// </summary>
    public static string GetCharacterName(string stringIdentifier)
    {
        // The code is read per call like the other getters. FR, DE, ES and BR are not cases here,
        // so those codes get names from CharactersEN.
        string choiceString = GameStrings.CountryIdentifier();

        switch (choiceString)
        {
            case "EN":
                // Example: GetCharacterName("GluttonBossNameCutscene") returns "IGOR THE GLUTTON"
                // while "GluttonBossName" returns "Glutton". One character can have several keys,
                // and the caller picks which key to pass.
                if (CharactersEN.ContainsKey(stringIdentifier))
                {
                    // Distinct keys may share a value: "BatName" and "DraculasBatName" both return
                    // "Werebat". Only a repeated key breaks the table's initializer; a repeated
                    // value does not.
                    return CharactersEN[stringIdentifier];
                }
                return "?!?!?!?!?!?";

            // In the PT branch, an entry missing from CharactersPT gives the marker instead of the
            // CharactersEN name. MissingIdentifiers("PT") reports such keys in its third pass.
            case "PT":
                // Example: under PT, GetCharacterName("YeetusBossName") returns CharactersPT's
                // entry when present and the marker otherwise. It never returns "Yeetus" from
                // CharactersEN.
                if (PT_GameStrings.CharactersPT.ContainsKey(stringIdentifier))
                {
                    return PT_GameStrings.CharactersPT[stringIdentifier];
                }
                return "?!?!?!?!?!?";

            // Default serves every code without a case here, including FR, DE, ES, BR, null and
            // wrong casing.
            default:
                if (CharactersEN.ContainsKey(stringIdentifier))
                {
                    // Example: with code "DE", GetCharacterName("EventMerchant_Name") returns
                    // "Ylga" from CharactersEN.
                    return CharactersEN[stringIdentifier];
                }
                return "?!?!?!?!?!?";
        }
    }

    //Use this method to call a specific 'LanguageIdentifier' when changing languages.
    public static string ReturnLanguage(string languageIdentifier)
    {
        // Maps a code to a language display name without reading the saved options or any table.
        // Only EN and PT have names; every other code, among them FR, DE, ES and BR that
        // GetUIString serves, returns "English". The name for those codes therefore cannot be told
        // apart from EN's.
        switch (languageIdentifier)
        {
            case "EN":
                // The result is a display name, not a code. Passing "English" back into the lookup
                // switches would match no case and be treated as an unknown code.
                return "English";

            case "PT":
                return "Português";

            // Null or empty codes also land here, since a string switch sends null to default.
            default:
                return "English";
        }
    }

    /// <summary>
    /// Lists keys that are present in an EN table but absent from its PT counterpart, across the
    /// dialog, UI and character tables. Only the EN-to-PT direction is checked, so keys that exist
    /// in a PT table but have no EN counterpart are not reported. Any code other than "PT" returns
    /// an empty list without touching a table. Example: if DialogSentencesPT lacks one EN dialog
    /// key and UI_PT lacks two UI_EN keys, the list has three entries, with the dialog key first.
    /// </summary>
    public static List<string> MissingIdentifiers(string languageIdentifier)
    {
        // A new list is created on every call, so no state carries over between calls. It stays
        // empty when the code is not PT or when the PT tables hold every EN key.
        List<string> missingIdentifiers = new List<string>();

        // The comparison is exact and case-sensitive, so "pt" or "BR" returns the empty list. That
        // result looks the same as full PT coverage, so an empty list alone does not show that PT
        // is complete.
        if (languageIdentifier == "PT")
        {
            //cross-check with the EN convos for any missing identifiers against the PT convos
            foreach (KeyValuePair<string, string> element in DialogStrings.DialogSentencesEN)
            {
                // The first pass checks dialog: it walks DialogSentencesEN and adds each key that
                // has no entry in DialogSentencesPT, in the order the EN dictionary enumerates
                // them. Only keys are recorded, not EN text.
                if (!DialogStrings.DialogSentencesPT.ContainsKey(element.Key))
                {
                    missingIdentifiers.Add(element.Key);
                }
            }

            //cross-check with the EN UI for any missing identifiers against the PT UI
            foreach (KeyValuePair<string, string> element in UI_EN)
            {
                // The second pass compares UI_EN with PT_GameStrings.UI_PT. The passes do not
                // deduplicate, so a key that appears in more than one EN table and is missing from
                // each PT counterpart is listed once per table.
                if (!PT_GameStrings.UI_PT.ContainsKey(element.Key))
                {
                    missingIdentifiers.Add(element.Key);
                }
            }

            //cross-check with the EN Characters for any missing identifiers against the PT Characters
            foreach (KeyValuePair<string, string> element in CharactersEN)
            {
                // The third pass compares CharactersEN with PT_GameStrings.CharactersPT. The list
                // does not record which pass a key came from, so finding its table means searching
                // the three EN tables.
                if (!PT_GameStrings.CharactersPT.ContainsKey(element.Key))
                {
                    missingIdentifiers.Add(element.Key);
                }
            }
        }

        // The list is returned as built, grouped by pass in dialog, UI and character order, with
        // no sorting.
        return missingIdentifiers;
    }

    /// <summary>
    /// Reads the language code from the saved options held by SaveStateBehaviour.instance; each
    /// lookup method above depends on this path. SaveStateBehaviour.instance, optionsStateSave and
    /// gameOptionsSerializable must all be set before the first string is requested, since a null
    /// anywhere in the chain throws NullReferenceException. The value is returned unchanged, with
    /// no trimming or case folding, which is why the switches need the exact upper-case codes.
    /// </summary>
    public static string CountryIdentifier() { return SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.countryIdentifier; }

}
