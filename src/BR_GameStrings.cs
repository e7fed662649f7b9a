/*
 * Holds two fixed tables that map string keys to display text for menus, the HUD, quests, skills,
 * items, weather, the wardrobe, boons and creature names. Both are static readonly
 * Dictionary<string, string> fields filled by collection initializers, so they are built once,
 * when the type initializes, and then shared by every reader. The class has no methods. Callers
 * read entries by key. Nothing here fills in the bracketed tokens such as [X], [Y], [D] or [W]
 * that many values contain. A name and its description can sit in different tables: SkullyBossName
 * is in CharactersBR, while SkullyBossNameDesc is in UI_BR.
 */
using System.Collections.Generic;

/// <summary>
/// Being static, the class cannot be instantiated, and its only state is the two shared tables.
/// Both field initializers run in textual order as part of the one type initializer, UI_BR first
/// and then CharactersBR. If either initializer throws, for example because a key appears twice in
/// one table, the type initialization fails. Every later access to either field then throws
/// TypeInitializationException. So one bad entry in either table makes both tables unreachable, not
/// just the table that holds it.
/// </summary>
public static class BR_GameStrings
{
    /// <summary>
    /// Each {key, value} pair compiles to an Add call, so a repeated key throws ArgumentException
    /// while the table is being built. Lookups use the default ordinal, case-sensitive comparer, so
    /// "HUD_NoWater" does not match "hud_nowater". The indexer throws KeyNotFoundException for an
    /// absent key, while TryGetValue returns false. Values are stored verbatim, including rich-text
    /// tags like &lt;color=#006eff&gt; and &lt;sprite name="/buttonEast"&gt;, literal \r\n breaks,
    /// and tokens: "Boons_BoonTitle_2" holds [X], a line break, then ([Y]/[Z]). Vegetables use a
    /// bare key plus Seed, Desc and Plant suffixes, but not every vegetable has all four; Dartvine
    /// has no DartvinePlant key.
    /// </summary>
    public static readonly Dictionary<string, string> UI_BR =
        new Dictionary<string, string>
    {
        {"MainMenu_Play", "JOGAR"},
        {"MainMenu_NewGame", "Novo Jogo"},
        {"MainMenu_Continue", "Continuar"},
        {"MainMenu_Exit", "Sair"},
        {"MainMenu_Version", "Versão"},
        {"MainMenu_FPS", "fps"},
        {"MainMenu_PlaySpecialChars", "Jogar"},
        {"MainMenu_OptionsSpecialChars", "Opçőes"},
        {"MainMenu_ExitSpecialChars", "Sair"},
        {"MainMenu_SkipIntro", "Ugrás"},
        {"MainMenu_Loading", "Betöltés..."},

        {"MainMenu_SaveSlot_Name", "Slot [X]"},
        {"MainMenu_SaveSlot_Level", "Szint:"},
        {"MainMenu_SaveSlot_Days", "Napok:"},
        {"MainMenu_SaveSlot_LastSaved", "Utolsó mentés:"},
        {"MainMenu_SaveSlot_ConfirmationText", "Biztos, hogy törölni akarja az adatokat a következő könyvtárban [X]?"},
        {"MainMenu_SaveSlot_ConfirmationCancel", "Cancel"},
        {"MainMenu_SaveSlot_ConfirmationConfirm", "Megerősítés"},

        {"Button_Collect_Skin", "Gyűjt"},

        {"MainMenu_GameMode_Normal", "Történet mód"},
        {"MainMenu_GameMode_Normal_Desc", "Egy történet a családról, ősi erőkről és brokkoliról. Az új vámpíroknak és a sötétség ifjú hercegeinek egyaránt szánt élmény."},

        {"MainMenu_GameMode_BossRush", "Boss Rush"},
        {"MainMenu_GameMode_BossRush_Desc", "Tartalmaz PERMADEATH-ot, több főnököt, rövidebb heteket, megnövelt XP-gyarapodást, házi HP-t, lélekkőcseppeket és egy különleges díjat a végén."},

        {"MainMenu_GameMode_Pacifist", "Farming mód"},
        {"MainMenu_GameMode_Pacifist_Desc", "Lazább éhségköltségek, előre felépített védekezés, bossharcok nélkül, rengeteg gazdálkodási telek és egy vadonatúj karakter, akivel megismerkedhetünk."},

        {"MainMenu_GameMode_Locked", "Fejezd be a bemutatót a történet módban, hogy feloldd ezt a lehetőséget"},

        {"NoQuests", "Nincsenek aktív küldetések"},
        {"QuestTutorial01_01", "Tisztíts meg egy mezőt [X]"},
        {"QuestTutorial01_02", "Gyűjts vizet egy cseppfolyóból [X]"},
        {"QuestTutorial01_03", "Gyűjts be egy vetőmagot [X]"},
        {"QuestTutorial02_01", "Ültess el egy magot [X]"},
        {"QuestTutorial02_02", "Öntözd meg a magot [X]"},
        {"QuestTutorial02_03", "Kérlek, ne törj be a házba, ez egy bérelt ház."},
        {"QuestTutorial03_01", "Helyezz csapdákat a veteményes köré [X]"},
        {"QuestTutorial04_01", "Nyisd meg a Veggiepedia-t"},
        {"QuestTutorial05_01", "Lépj be a házba"},
        {"QuestTutorial05_02", "Lépj kapcsolatba az alkímia asztallal"},
        {"QuestTutorial05_03", "Lépj kapcsolatba a ruhásszekrénnyel"},
        {"QuestTutorial05_04", "Beszélgess a Reliquariummal"},
        {"QuestTutorial06_01", "Költsd el a lélekköveket [X]"},
        {"QuestTutorial06_02", "Nyisd meg a leltárt"},
        {"QuestTutorial07_01", "Komposztálj egy magot [X]"},
        {"QuestTutorial08_01", "Aludj el"},
        {"QuestTutorial08_02", "Túlélni az éjszakát"},
        {"QuestTutorial09_01", "Fogyassz el egy zöldséget [X]"},
        {"QuestTutorial09_02", "Aktiválj egy lélekgátat"},
        {"QuestTutorial10_01", "Etesd meg C'thult [X]"},
        {"QuestTutorial10_02", "Gyűjts varjúbogyót [X]"},
        {"QuestTutorial10_03", "Áss egy kincsesládát [X]"},
        {"QuestTutorial10_04", "Készíts egy deszkát [X]"},
        {"QuestTutorial10_05", "Tégla készítése [X]"},
        {"QuestTutorial11_01", "Gyűjts legalább 25 fát [X]"},
        {"QuestTutorial11_02", "Gyűjts legalább 25 követ [X]"},
        {"QuestTutorial11_03", "Építs egy kutat [X]"},
        {"QuestTutorial12_01", "Aludj el [X]"},
        {"QuestTutorial12_02", "Gyűjts vizet a kútból [X]"},
        {"QuestTutorial13_01", "Szedjetek le egy termesztett zöldséget [X]"},
        {"QuestTutorialFirstBoss_01", "Lépj be egy portálra"},

        // Quest Actions
        {"QuestRequirementPlantNoVeg", "Ültess el egy magot"},
        {"QuestRequirementPlantWithVeg", "Ültessétek el a [X]"},
        {"QuestRequirementWaterNoVeg", "Öntözzön egy mezőt"},
        {"QuestRequirementWaterWithVeg", "Locsolás [X]"},
        {"QuestRequirementHarvestNoVeg", "Termesztett zöldség betakarítása"},
        {"QuestRequirementHarvestWithVeg", "Betakarítás [X]"},
        {"QuestRequirementGatherNoVeg", "Gyűjts magot egy vadon termő növényről"},
        {"QuestRequirementGatherWithVeg", "Gyűjts magot egy [X]"},
        {"QuestRequirementPrepare", "Ássunk új földet"},
        {"QuestRequirementClean", "Mező megtisztítása"},
        {"QuestRequirementDeliverNoVeg", "Zöldségszállítás [Y]"},
        {"QuestRequirementDeliverWithVeg", "Szállítsd ki a [X] a  címre. [Y]"},
        {"QuestRequirementCollectWater", "Vizet gyűjteni"},
        {"QuestRequirementEmbraceTheNight", "Öleld át az éjszakát"},
        {"QuestRequirementEmbraceTheDay", "Öleld át a nappalt"},
        {"QuestRequirementConsumeNoVeg", "Fogyassz zöldségeket"},
        {"QuestRequirementConsumeWithVeg", "Fogyasszon [X]"},
        {"QuestRequirementCollectItem", "Gyűjtsd össze a [X]"},
        {"QuestRequirementOpenChest", "Kincsesládát kinyitni"},
        {"QuestRequirementReleaseSoulsNoEnemy", "Győzd le a rosszfiúkat"},
        {"QuestRequirementReleaseSoulsWithEnemy", "Győzd le a [X] baddies"},
        {"QuestRequirementDig", "Áss fel rejtett kincseket"},
        {"QuestRequirementFish", "Etesd meg C'thult"},
        {"QuestRequirementSurvive7Days", "Túlélni 7 éjszakát"},
        {"QuestRequirementSurvive3Days", "Túlélni 3 éjszakát"},
        {"QuestRequirementCraftItem", "Készítsd el a [X]"},
        {"QuestRequirementBuildBlueprints", "Helyezz el és építs meg bármilyen tervrajzot"},

        // Game Actions
        {"ActionWater", "Regar Campo"},
        {"ActionPlant", "Plantar"},
        {"ActionHarvest", "Colher"},
        {"ActionClean", "Limpar Campo"},
        {"ActionPrepare", "Escavar Campo"},
        {"ActionShake", "Abanar"},
        {"ActionCheckMail", "Abrir Carta"},
        {"ActionEnterHouse", "Entrar"},
        {"ActionLeaveHouse", "Sair"},
        {"ActionActivateDome", "Aktiváld a lélekgátat"},
        {"ActionRegenerateDomeHp", "Lélekgát helyreállítása"},
        {"ActionFish", "C'thul etetése"},
        {"ActionDig", "Dig"},
        {"ActionBuildWell", "Build"},
        {"ActionBuildWellStoreMaterials", "Anyagok elhelyezése"},
        {"ActionWellInteract", "Vizet gyűjteni"},
        {"ActionWellInteractDone", "Kimerült"},
        {"ActionOpenTreasure", "Nyit"},
        {"ActionOpenTreasureLocked", "Locked"},
        {"ActionOpenTreasureNumberEnemies", "[X]/[Y] Lelkek felszabadulnak"},
        {"ActionEnterPortal", "Belépés a portálon"},
        {"ActionBuild", "Build"},
        {"ActionMineInteract", "Gyűjtsd össze a követ!"},
        {"ActionMineInteractDone", "Üres bánya"},
        {"ActionLumbermillInteract", "Fát gyűjteni"},
        {"ActionLumbermillInteractDone", "Üres fűrészmalom"},
        {"ActionTalk", "Beszélgetés"},
        {"ActionDeliver", "Tárgyak szállítása"},
        {"ActionSoulCollectorInteract", "Lelkeket gyűjteni"},
        {"ActionSoulCollectorInteractDone", "Kimerült"},

        {"OverPlant_DefensivePlant_Active", "Aktív"},
        {"OverPlant_DefensivePlant_Inactive", "Inaktív"},
        {"OverPlant_NeedsWater", "Vízre van szüksége"},
        {"OverPlant_Ready", "Kész"},
        {"OverPlant_ReadyDays", "Készen lesz [X] napok"},
        {"OverPlant_ReadyDaysFoggy", "Túl ködös, hogy megmondjam, mikor lesz kész."},
        {"OverPlant_Dry", "Száraz lesz [X] Napok múlva száraz lesz"},
        {"OverPlant_Spoil", "El fog romlani [X] napokig"},
        {"OverPlant_NoSeeds", "Nincs mag a leltárban"},

        {"Inventory_Title", "Leltár"},

        {"OverInventory_WaterNeeds", "Szükség lenne [X] víz"},
        {"OverInventory_ReadyDay", "Készen állna [X] napok"},
        {"OverInventory_Nourishment", "Visszaállítjuk [X] éhség"},
        {"OverInventory_AddExperience", "Hozzá fog adni... [X] tapasztalat"},
        {"OverInventory_AttackBuff", "Növeli a sebzést egy napig"},
        {"OverInventory_MovementSpeedBuff", "Növeli a mozgás sebességét egy napig"},
        {"OverInventory_ActivateMeleePet", "Megidéz egy védekező [X] háziállatot egy napra"},
        {"OverInventory_ActivateRangedPet", "Megidéz egy védekező [X] háziállatot egy napra"},

        {"InventoryFull", "Leltár tele"},

        {"RootyFrootyInventoryDesc", "2x véletlenszerű zöldség"},

        // ════════════════════════
        // SKILLTREE
        // ════════════════════════
        {"SkillTree_Title", "Képesség fa"},

        {"SkillTree_RangedAttack", "Távolsági támadás"},
        {"SkillTree_RangedAttack_Desc", "Változtasd meg az elsődleges támadásodat távolsági lövedékre."},

        {"SkillTree_IncreaseMeleeSize", "+ Közelharci terület mérete"},
        {"SkillTree_IncreaseMeleeSize_Desc", "Növeli a közelharci támadásaid területének méretét"},

        {"SkillTree_IncreaseSkillSizeDuration", "+ Képesség mérete és időtartama"},
        {"SkillTree_IncreaseSkillSizeDuration_Desc", "Növeld a képességeid területének méretét és időtartamát."},

        {"SkillTree_AddProjectile", "+1 lövedék"},
        {"SkillTree_AddProjectile_Desc", "Távolsági lövedék hozzáadása az elsődleges támadásodhoz."},

        {"SkillTree_IncreaseDashLength", "+ Suhanás hossza"},
        {"SkillTree_IncreaseDashLength_Desc", "Növeli a rohanásod hosszát"},

        {"SkillTree_AoEonDash", "Képesség dobása özönvágás közben"},
        {"SkillTree_AoEonDash_Desc", "A képességed minden alkalommal előveszed, amikor rohansz"},

        {"SkillTree_ReduceSkillCooldown", "-1s képesség lehűlési ideje"},
        {"SkillTree_ReduceSkillCooldown_Desc", "Csökkentsd a képességed lehűlési idejét 1 másodperccel."},

        {"SkillTree_VerticalMelee", "+2 közelharci támadás"},
        {"SkillTree_VerticalMelee_Desc", "Hozzáad 2 függőleges közelharci támadást az elsődleges támadásodhoz."},

        {"SkillTree_RangedProjectileExplode", "Robbanó lövedékek"},
        {"SkillTree_RangedProjectileExplode_Desc", "A távolsági lövedékek találatnál felrobbannak"},

        {"SkillTree_BatFollower", "Pet Bat"},
        {"SkillTree_BatFollower_Desc", "A denevér állandóan körülötted kering és kárt okoz minden ellenségnek, akit megérint."},

        {"SkillTree_SkillPullsEnemies", "Gravitációs húzás"},
        {"SkillTree_SkillPullsEnemies_Desc", "A képességed a középpontjába húzza az ellenséget."},

        {"SkillTree_Vineplant", "Vinemaw megidézése"},
        {"SkillTree_Vineplant_Desc", "Változtasd meg a képességed, hogy megidézz egy Vinemaw-t, ahol dobott"},

        {"SkillTree_PiercingProjectiles", "Piercing Projectiles"},
        {"SkillTree_PiercingProjectiles_Desc", "A távolsági lövedékek több ellenséget is átszúrnak."},

        {"SkillTree_BloodySoil", "Véres talaj"},
        {"SkillTree_BloodySoil_Desc", "A mezőid állandóan öntözöttek"},

        {"SkillTree_QuenchingThirst", "Éjféli falatozás"},
        {"SkillTree_QuenchingThirst_Desc", "Az éjszakai ciklusok 10 %-kal csökkentik az éhségérzetedet."},

        {"SkillTree_Overgrowth", "Overgrowth"},
        {"SkillTree_Overgrowth_Desc", "A zöldségek 1 nappal gyorsabban nőnek"},

        {"SkillTree_MeleeInLine", "Háromszoros közelharci vonal"},
        {"SkillTree_MeleeInLine_Desc", "Adj hozzá 3 egymást követő közelharci támadást egy sorban az elsődleges támadásodhoz."},

        {"SkillTree_DogFollower", "Vámpírkutya"},
        {"SkillTree_DogFollower_Desc", "A vámpírkutya állandóan körülötted kering, és távolsági lövedékeket lő az ellenségre."},

        {"SkillTree_VeggieLover", "Veggie Lover"},
        {"SkillTree_VeggieLover_Desc", "A zöldségek fogyasztása több éhséget ad vissza"},

        {"SkillTree_HellfireTrail", "Pokoltűz ösvény"},
        {"SkillTree_HellfireTrail_Desc", "Folyamatosan közelharci támadások nyomát hagyod magad után, amikor mozogsz."},

        {"SkillTree_ProjectilesonDash", "+2 lövedék rohanáskor"},
        {"SkillTree_ProjectilesonDash_Desc", "Lőj +2 lövedéket, amikor rohansz"},

        {"SkillTree_HorizontalMelee", "+ 2 közelharci támadás"},
        {"SkillTree_HorizontalMelee_Desc", "Hozzáad 2 vízszintes közelharci támadást az elsődleges támadásodhoz."},

        {"SkillTree_SwarmOfBats", "Denevérraj"},
        {"SkillTree_SwarmOfBats_Desc", "5 távolsági lövedék kilövése, amikor rohansz."},

        {"SkillTree_TrapOneMoreDamage", "+1 csapda sebzés"},
        {"SkillTree_TrapOneMoreDamage_Desc", "A csapdák sebzése megnövekszik 1-gyel"},

        {"SkillTree_SpawnAnotherTrap", "Respawn csapda"},
        {"SkillTree_SpawnAnotherTrap_Desc", "Egy újabb csapda létrehozása, amikor aktiválódik"},

        {"SkillTree_SpawnRangedNovaTrap", "Nova csapda"},
        {"SkillTree_SpawnRangedNovaTrap_Desc", "Elindításkor egy nova távcsöves lövedéket hoz létre."},

        {"SkillTree_TrapOneMoreCharge", "+1 csapda töltés"},
        {"SkillTree_TrapOneMoreCharge_Desc", "Hozzáad még egy csapdatöltést"},

        {"SkillTree_TrapSuctionEffect", "Gravitációs kút csapda"},
        {"SkillTree_TrapSuctionEffect_Desc", "Folyamatosan a középpontjába húzza az ellenséget, amikor működésbe lép."},

        {"SkillTree_TrapIncreaseSize", "Csapda méretének növelése"},
        {"SkillTree_TrapIncreaseSize_Desc", "25%-kal növeli a csapda méretét"},

        {"SkillTree_BackwardsRangedProjectiles", "+2 Visszafelé irányuló lövedék"},
        {"SkillTree_BackwardsRangedProjectiles_Desc", "Hozzáad 2 távolsági hátrafelé irányuló lövedéket az elsődleges támadásodhoz."},

        {"SkillTree_BackwardsMelee", "Háromszoros hátrafelé közelharc"},
        {"SkillTree_BackwardsMelee_Desc", "3 egymást követő hátrafelé irányuló közelharci támadás hozzáadása egy sorban az elsődleges támadásodhoz."},

        {"SkillTree_Werefrog", "Werefrog"},
        {"SkillTree_Werefrog_Desc", "A Werefrog állandóan körülötted kering, és lassító ragacsot lő a közeli ellenségekre."},

        {"SkillTree_Wereghost", "Lil' Ghost"},
        {"SkillTree_Wereghost_Desc", "A Lil' Ghost állandóan körülötted kering, és megijeszti a közeli ellenséget."},

        {"SkillTree_TrapSpawnVinecrow", "Vinemaw csapda"},
        {"SkillTree_TrapSpawnVinecrow_Desc", "A csapdáid kiváltásakor egy Vinemaw-t fogsz létrehozni."},

        {"SkillTree_FearScreamOnDash", "Rémisztő sikoly Dash-on"},
        {"SkillTree_FearScreamOnDash_Desc", "Minden alkalommal, amikor rohansz, ijesztő sikolyt bocsátasz ki, megijesztve a közeli ellenségeket."},

        {"SkillTree_FrostbiteAura", "Frostbite Aura"},
        {"SkillTree_FrostbiteAura_Desc", "Nagyméretű aura, amely lelassítja a közeli ellenséget"},

        {"SkillTree_BlazingAura", "Lángoló aura"},
        {"SkillTree_BlazingAura_Desc", "Kisméretű aura, amely másodpercenként sebzi a közeli ellenséget."},

        {"SkillTree_HellscreamAura", "Hellscream Aura"},
        {"SkillTree_HellscreamAura_Desc", "Közepes méretű aura, amely 2 másodpercenként megijeszti a közelben lévő ellenséget."},

        {"SkillTree_DoppelgangerOnDash", "Doppelganger On Dash"},
        {"SkillTree_DoppelgangerOnDash_Desc", "Egy Doppelganger-t hoz létre dash-en, ami a közeli ellenségeket gúnyolja."},

        {"SkillTree_SpawnLivingShadow", "Élő árnyék"},
        {"SkillTree_SpawnLivingShadow_Desc", "Létrehoz egy élő árnyékot, amely utánozza a támadásaidat és képességeidet."},

        {"SkillTree_DoubleAuraEffectandSize", "Elvarázsolt aura"},
        {"SkillTree_DoubleAuraEffectandSize_Desc", "Megduplázza az aura hatását és hatótávolságát"},

        {"SkillTree_Soulstream", "Soulstream"},
        {"SkillTree_Soulstream_Desc", "Minden támadást egy erős sugárral helyettesít. Tartsd a támadáshoz"},

        {"SkillTree_RangedMastery", "Távolsági mester"},
        {"SkillTree_RangedMastery_Desc", "Nincs több közelharci támadás, de a távolsági támadások dupla sebzést okoznak."},

        {"SkillTree_MeleeMastery", "Közelharci mester"},
        {"SkillTree_MeleeMastery_Desc", "Nincs több távolsági támadás, de a közelharci támadások dupla sebzést okoznak."},

        // ════════════════════════
        // VEGGIEPEDIA
        // ════════════════════════
        {"Veggiepedia_Title", "Veggiepedia"},

        {"Veggiepedia_VeggieMarker", "Veggies"},
        {"Veggiepedia_EnemiesMarker", "Rosszcsontok"},
        {"Veggiepedia_BossesMarker", "Bosszúállók"},

        {"Veggiepedia_EnemiesTitle", "Baddiepedia"},
        {"Veggiepedia_BossesTitle", "Bossiepedia"},

        {"Veggiepedia_DaysReady", "[X] napok"},
        {"Veggiepedia_LockedCharacter", "???"},
        {"Veggiepedia_HP", "HP:"},
        {"Veggiepedia_BaseHP", "ALAP HP:"},
        {"Veggiepedia_Drops", "Drops:"},
        {"Veggiepedia_ReadyIn", "Kész:"},
        {"Veggiepedia_RequiresWater", "Szükséges: Kész: Készenléti állapotban: Követelmény: Szükséges: Szükséges:"},
        {"Veggiepedia_Crop", "Termés"},
        {"Veggiepedia_Berry", "Bogyó"},

        {"Veggiepedia_EnemySpawn", "Ellenséges ivadék" },

        {"Veggiepedia_Buffs", "Buffs"},
        {"Veggiepedia_BuffText", "Növény közel [X]"},
        {"Veggiepedia_NoBuffs", "Nincsenek elérhető buffok"},

        {"Veggiepedia_DefenderPlantWater", "Víz aktiválásához"},
        {"Veggiepedia_AttackType", "Támadás:"},
        {"Veggiepedia_DefenseAbility", "Képesség:"},
        {"Veggiepedia_Ranged", "Távolsági"},
        {"Veggiepedia_Melee", "Közelharc:"},

        {"Veggiepedia_RangedAttack", "Távolsági támadás"},
        {"Veggiepedia_MeleeAttack", "Közelharci támadás"},
        {"Veggiepedia_Payback", "Payback"},
        {"Veggiepedia_Heal", "Gyógyítja a szomszédos növényeket"},
        {"Veggiepedia_Slow", "Lassítja az ellenséget"},
        {"Veggiepedia_ScaresEnemies", "Megijeszti az ellenséget"},
        {"Veggiepedia_SpawnsCritters", "Veszedelmes állatokat hoz létre"},

        {"Veggiepedia_LockedVegetable", "Keresse meg ezt a zöldséget, hogy többet tudjon meg róla"},
        {"Veggiepedia_LockedEnemy", "Győzz le egy ellenséget ebből a fajtából, hogy többet tudj meg róla."},
        {"Veggiepedia_LockedBoss", "Győzz le egy ilyen főnököt, hogy többet tudj meg róla."},

        {"Veggiepedia_Special", "Különleges:"},
        {"Veggiepedia_NoSpecial", "---"},
        {"Veggiepedia_SpecialSpawn", "Spawns [X]"},
        {"Veggiepedia_SpecialSpawnEggs", "Tojásokat nevel, amelyek kikelnek [X]"},

        {"Veggiepedia_Speed", "Gyorsaság:"},
        {"Veggiepedia_House", "Ház"},
        {"Veggiepedia_Campfire", "Tábortűz"},
        {"Veggiepedia_CampfireText", "Tábortűz közelében található."},
        {"Veggiepedia_Spawn", "Szaporodnak"},

        {"Veggiepedia_Buff_DoubleDrops", "Dupla cseppek"},
        {"Veggiepedia_Buff_DoubleAim", "Dupla célzás"},
        {"Veggiepedia_Buff_MoreHP", "Több HP"},
        {"Veggiepedia_Buff_DoubleSpeed", "Dupla sebesség"},

        {"Veggiepedia_Nourishment", "Éhség helyreállítva: [X]"},
        {"Veggiepedia_AddExperience", "Tapasztalat: [X]"},
        {"Veggiepedia_MovSpeedBuff", "Mozgássebesség buff"},
        {"Veggiepedia_AttackBuff", "Sebzés buff"},
        {"Veggiepedia_Currency", "Misztikus valuta"},
        {"Veggiepedia_RandomVeg", "Véletlenszerű zöldség"},
        {"Veggiepedia_MoreInfo", "További információ"},

        // ============================================================
        // VEGGIE DESCRIPTIONS
        // ============================================================

        {"DroplingPlant", "Cseppentő növény"},

        {"Scallion", "Skullion"},
        {"ScallionSeed", "Skullion mag"},
        {"ScallionDesc", "Ezek a vékony, zöldes színű csírák gyakran szolgálnak a kisállatok étrendjének alapjául. Az Erdélyben népszerű ételről elnevezett csírák nagyon keresettek a Koponya-Skalpár törzsek körében. Gyorsan termeszthetőek, könnyen karbantarthatóak, de önmagukban nem nyújtanak sok táplálékot."},
        {"ScallionPlant", "Koponyacserje"},

        {"Wolfsbane", "Farkasbab"},
        {"WolfsbaneSeed", "Farkasbab mag"},
        {"WolfsbaneDesc", "Magas szárral és lágy lila szirmokkal rendelkező virágok, amelyek jellegzetesen édes illatot árasztanak. Intenzív illatuk miatt ellenállhatatlanok még az erős szaglással rendelkező húsevők, például a vérfarkasok és a farkasbabok számára is, akiket gyakran találni, amint ezeket a virágokat karmolják, hogy kiszabadítsák az illatos nektárt."},
        {"WolfsbanePlant", "Farkasbab virág"},

        {"Cactus", "Kaktuszok"},
        {"CactusSeed", "Kaktuszok magja"},
        {"CactusDesc", "Ezek a természet által a hosszabb szárazság elviseléséhez alkalmazkodott, tüskés leveleik miatt fenyegetően nézhetnek ki, de érési fázisukban tökéletesen ehetőek. Érés után azonban olyan átalakuláson mennek keresztül, amely alapvető jóllakottságot és borzasztóan goromba viselkedést kölcsönöz nekik."},
        {"CactusPlant", "Kaktuszok növény"},

        {"Eggplant", "Eggling"},
        {"EggplantSeed", "Eggling mag"},
        {"EggplantDesc", "Ezek a gyenge kinézetű növények nagy, lila, lédús gyümölcsöket tartanak, amelyek végül a saját súlyuk alatt lehullanak, és vékony héjuk felreped, hogy kiszabadítsák túlméretezett magjaikat. Gyakran gúnyolódnak az ilyen gyümölcsökre emlékeztető fejformájuk miatt, az Egguardóknak szokásuk, hogy ezeket a növényeket látásra felgyújtják."},
        {"EggplantPlant", "Eggling növény"},

        {"Lemon", "Lemonee"},
        {"LemonSeed", "Lemonee mag"},
        {"LemonDesc", "Ennek a fának a mélykék levelei és kontrasztos sárga gyümölcsei rendkívül vonzóvá teszik a legtöbb növényevő számára, de a gyümölcs vastag héja az, ami természetes gyógyító tulajdonságokat tartalmaz mind a fájó torok, mind a szomorú lelkek számára, ezért gyakran találsz Leemonapeseket, akik fenyegető hámozóikat e fák körül adják meg."},
        {"LemonPlant", "Citromfa"},

        {"GreenApple", "Grannling"},
        {"GreenAppleSeed", "Grannling mag"},
        {"GreenAppleDesc", "Az e robusztus fákon megjelenő élénk színű gyümölcsök a repülő élőlények örömére szolgálnak, amelyek könnyedén elérik a legmagasabb és legédesebb gyümölcseit. Sajnos sütve vagy főzve is pompásak, ezért a törzsi törpe matriarchák, más néven Pigmasok gyakran találhatók a vadonban, akik ijesztő villákat adnak ki magukból, és készen állnak arra, hogy beledöfjenek ebbe a csemegébe."},
        {"GreenApplePlant", "Grannling fa"},

        {"FlyTrapMelee", "Fangmaw"},
        {"FlyTrapMeleeSeed", "Fangmaw mag"},
        {"FlyTrapMeleeDesc", "Sötét mágiával átitatott kegyetlen szőlőnövény. Hajlamos az indokolatlan csámcsogásra. Amíg öntözik, rövidtávon közelharci támadásokkal védi a termést."},

        {"FlyTrapRanged", "Vinemaw"},
        {"FlyTrapRangedSeed", "Vinemaw mag"},
        {"FlyTrapRangedDesc", "Egy csoport éleslövészetű, sötét mágiával átitatott szőlőnövény. Amíg öntözik, közepes távolságból távolsági lövedékekkel védi a termést."},

        {"Vinecrow", "Vinecrow"},
        {"VinecrowSeed", "Vinecrow Seed"},
        {"VinecrowDesc", "Sötét mágiával átitatott huncut szőlővessző. Ne hagyd, hogy megtévesszen, ez valójában csak egy kalapot viselő növény. Amíg öntözik, a körülötte lévő rövid területen belül elijeszti az ellenséget."},

        {"Hourgrass", "Hourgrass"},
        {"HourgrassSeed", "Hourgrass mag"},
        {"HourgrassDesc", "Jellegzetes homokóra alakú virágai adják a nevét, és egyben az okát annak, hogy a kecskebogarak annyira kíváncsiak az egyébként érdektelen növényzetre. E virágok illata képes a misztikus kecskerágókat olyan dühvel őrületbe kergetni, amelyet csak úgy lehet kioltani, ha megeszik a szárát, vagy úgy lehet beteljesíteni, ha mágikus botjaikkal elégséges mennyiségű állatot zúznak szét."},
        {"HourgrassPlant", "Homoktövis virág"},

        {"Crowberry", "Crowberry"},
        {"CrowberrySeed", "Varjasbogyó mag"},
        {"CrowberryDesc", "Ezek a szeszélyes bokrok igen gyakori látványt nyújtanak Erdély földjein, egyesek úgy vélik, hogy egy magasabb rendű méh szánalmának megnyilvánulása e világ éhező és alultáplált emberei iránt. Bőségüknek és könnyű hozzáférhetőségüknek köszönhetően sok olyan lelket mentettek meg, aki felkészületlenül merészkedett az új hajnalba."},
        {"CrowberryPlant", "Varjas bokor"},

        {"Soulstone", "Lélekkő"},
        {"SoulstoneSeed", "Lélekkő mag"},
        {"SoulstoneDesc", "Bár ennek a virágnak a fenséges címerpajzsai és impozáns formái csodálatra méltóak, a bíborvörös, lüktető kristályok azok, amelyek rendkívül ritka és abszurd módon értékes árucikké teszik őket bárki számára, aki hajlamos a sötét művészetekre. Ezek a drágakövek a lélek élő megtestesülése, ezért vonzódnak annyira a lélekkaparóként ismert örök kapuőrök a hatalmukhoz."},
        {"SoulstonePlant", "Lélekkő virág"},

        {"Broodvine", "Broodvine"},
        {"BroodvineSeed", "Broodvine mag"},
        {"BroodvineDesc", "Egy sötét mágiával átitatott, borzalmas szőlőnövény. Öntözés közben apró csemetéket nevel, amelyek távolról védik a termést."},
        {"BroodvinePlant", "Broodvine növény"},

        {"CoffinBeans", "Coffin Beans"},
        {"CoffinBeansSeed", "Coffin Beans Seed"},
        {"CoffinBeansDesc", "A sötét mágia rajongóinak különleges csemegéje, ezek a különös babok csak használt koporsókon, kiöblítetlen urnákon vagy különösen ropogós kenyérpirítókon nőnek."},
        {"CoffinBeansPlant", "Koporsóbab csíra" },
        {"RedHotKillyPeppers", "Red Hot Killy Peppers"},
        {"RedHotKillyPeppersSeed", "Red Hot Killy Pepper mag"},
        {"RedHotKillyPeppersDesc", "Azért nevezték el, hogy a bölcseknek figyelmeztetésül, a sajnos bátraknak pedig kihívásul szolgáljon. E példány egyetlen levelének elfogyasztása köztudottan jótékony hatással van az ember jellemére, de ennél több elfogyasztása biztos módja annak, hogy valóban vörös, forró és meglehetősen killy állapotban találja magát."},
        {"RedHotKillyPeppersPlant", "Red Hot Killy bors növény"},
        {"Slimervine", "Slimervine"},
        {"SlimervineSeed", "Slimervine mag"},
        {"SlimervineDesc", "Sötét mágiával átitatott nyálkás szőlőnövény. Amíg öntözik, a termésedet úgy védi, hogy nagy távolságból lassító nyálkát köpköd."},
        {"SlimervinePlant", "Slimervine Növény"},

        {"Thornmaw", "Thornmaw"},
        {"ThornmawSeed", "Tövismag"},
        {"ThornmawDesc", "Egy erős, sötét mágiával átitatott szőlőnövény. Öntözés közben a közelben lévő ellenséget kigúnyolja, és visszaveri a támadókra a sebzést."},
        {"ThornmawPlant", "Tüskésfű Növény"},

        {"FeeshBeans", "Feesh bab"},
        {"FeeshBeansSeed", "Feesh Bab mag"},
        {"FeeshBeansDesc", "Egy kifejezetten büdös növény, amely valami olyan szellős illatáról ismert, amit csak úgy lehet leírni, mint frissen mikróban sült tengeri élőlények. Állítólag jól illik a chipshez."},
        {"FeeshBeansPlant", "Feesh Bab növény"},

        {"Garleek", "Garleek"},
        {"GarleekSeed", "Garleek Mag"},
        {"GarleekDesc", "Gyógyszerek és mágikus főzetek népszerű összetevője, íze köztudottan elvonja a vámpírok figyelmét. Mivel azonban a vámpírok nem gyakran lebegnek zöldségeket zabálva, a legtöbben úgy vélik, hogy ez csak mítosz."},
        {"GarleekPlant", "Garleek növény"},

        {"Wackolantern", "Wack'o'lantern"},
        {"WackolanternSeed", "Wack'o'lantern mag"},
        {"WackolanternDesc", "A jellegzetes fejszerűségével a Wack'o'lámpást ugyanolyan gyakran használják levesnek, mint amilyen gyakran használják díszítésre Mindenszentekkor."},
        {"WackolanternPlant", "Wack'o'lantern növény"},

        {"RootyFrooty", "Rooty-Frooty"},
        {"RootyFrootySeed", "Gyökeres-gyökeres mag"},
        {"RootyFrootyDesc", "Egy káosszal átitatott fa, amely képes véletlenszerű zöldségeket termeszteni. Ne bámuld túl sokáig a Káoszt, nehogy a Káosz visszabámuljon rád."},
        {"RootyFrootyPlant", "Gyökeres-gyökeres fa"},

        {"Dartvine", "Dartvine"},
        {"DartvineSeed", "Dartvine Seed"},
        {"DartvineDesc", "Sötét mágiával átitatott agresszív szőlőnövény. Amíg öntözik, nagyon nagy távolságból távoli lövedékekkel védi a termést."},

        {"Poppycorn", "Pipacskukorica"},
        {"PoppycornSeed", "Mákos kukorica mag"},
        {"PoppycornDesc", "Egy különösen színes növény, amely arról ismert, hogy erős nyomás vagy hő hatására spontán meggyullad. A teljesen kifejlett mákvirágokat végül a Cornycobok szedik le, és alsóruhaként viselik."},
        {"PoppycornPlant", "Poppycorn növény"},

        {"Marshomellow", "Marsh'o'mellow"},
        {"MarshomellowSeed", "Marsh'o'mellow Mag"},
        {"MarshomellowDesc", "Ezek a gyümölcsillatú zamatos virágok rendkívül ritka csemege, csak Erdély mocsaraiban találhatóak. Állítólag máglyán sütve antidepresszáns hatású."},
        {"MarshomellowPlant", "Marsh'o'mellow Virág"},

        {"Nursevine", "Nursevine"},
        {"NursevineSeed", "Nursevine mag"},
        {"NursevineDesc", "Sötét mágiával átitatott, ápoló szőlőnövény. Öntözés közben meggyógyítja a szomszédos növényeket, valahányszor egy ellenséget legyőznek a közelben."},

        // ════════════════════════
        // ITEMS
        // ════════════════════════
        {"WaterItem", "Víz"},
        {"WoodItem", "Fa"},
        {"StoneItem", "Kő"},
        {"PlankItem", "Plank"},
        {"SoulPlankItem", "Soulplank" },
        {"BrickItem", "Tégla"},
        {"SoulBrickItem", "Soulbrick" },
        {"SoulDustItem", "Souldust" },
        {"SoulScrapItem", "Soulscrap" },

        {"BaitItemCommon", "Old Crapple"},
        { "BaitItemCommonDesc", "A <color=#006eff>közös</color> apró rágcsálók és halhatatlan vízi lények számára egyaránt. C'thul, a tengerfenék ura is megetetheti."},

        {"BaitItemUncommon", "Penészes pirítós"},
        { "BaitItemUncommonDesc", "Egy <color=#9e00ff>nem gyakori</color> értékes baktériumok nem mindennapi forrása. C'thulnak, a tengerfenék urának adható."},

        {"BaitItemRare", "Rohadt Temato"},
        { "BaitItemRareDesc", "A <color=#ff7d00>ritka</color> csemege a Krakenek és az ősi istenek körében. C'thulnak, a tengerfenék urának adható."},

        {"Boulder", "Boulder"},
        {"WoodenBox", "Fadoboz"},
        {"LargeWoodenBox", "Nagy fadoboz"},
        {"PieceOfBrokenStatue", "Halas szobor"},
        {"SinkedShipPlank", "Elsüllyedt hajó deszka"},
        {"TinCan", "Bádogdoboz"},
        {"PlasticWaterBottle", "Vizes palack"},
        {"SmallStackOfStone", "Kis kőhalom"},
        {"MediumStackOfStone", "Kőhalom"},
        {"BigStackOfStone", "Nagy kőhalom"},
        {"MediumStackOfWater", "Víztömeg"},
        {"BigStackOfWater", "Nagy halom víz"},
        {"SmallStackOfWood", "Kis fa halom"},
        {"MediumStackOfWood", "Fakupac"},
        {"BigStackOfWood", "Nagy halom fa"},

        // ════════════════════════
        // MATERIALS
        // ════════════════════════
        { "CurrencyItem", "Lélekkő" },

        // ════════════════════════
        //  HUD
        // ════════════════════════
        {"HUD_GoNight", "Öleld át az éjszakát"},
        {"HUD_GoDay", "Öleld át a nappalt"},
        {"HUD_DayWeek", "Nap [D], Hét [W]"},
        {"HUD_XP", "XP"},
        {"HUD_EnemiesRemaining", "MARADT ELLENSÉGEK"},
        {"HUD_Hold", "Tart"},
        {"HUD_Quests", "Küldetések"},
        {"HUD_Rewards", "Jutalmak:"},
        {"HUD_Skills", "Képességek"},
        {"HUD_Player1", "P1" },
        {"HUD_Player2", "P2" },
        {"HUD_NoWater", "NINCS ELÉG VIZED..."},
        {"HUD_NoThirst", "Túl éhes vagy ahhoz..."},
        {"HUD_NoSeeds", "Nincsenek magjaid..."},
        {"HUD_NoMaterials", "Nincs elég alapanyagod..."},
        {"HUD_NoDrops", "Az erőforrások kimerültek"},
        {"HUD_NoEnemies", "Hallod, hogy az erdő élőlényei elszaladnak..."},
        {"HUD_NoCurrency", "Nincs elég léleköved..."},
        {"HUD_NewQuest", "Új küldetés!"},
        {"HUD_QuestUpdated", "Frissített küldetés!"},
        {"HUD_QuestCompleted", "Küldetés befejezve!"},

        {"HUD_Tutorial_Close", "Megvan!"},
        {"HUD_Tutorial_Yay", "Hurrá!"},
        {"HUD_Coop_ChangeTime_Waiting", "Várjuk a Co-Op inputot..."},
        {"HUD_Coop_ChangeTime_Hold_Night", "Várjatok [X] hogy átölelje az éjszakát!"},
        {"HUD_Coop_ChangeTime_Hold_Day", "Hold [X] hogy átölelje a nappalt!"},

        {"HUD_GettingHungry", "Kezdesz éhes lenni..."},
        {"HUD_GettingReallyHungry", "Kezdesz nagyon éhes lenni..."},
        {"HUD_GettingExtremelyHungry", "Kezdesz nagyon éhes lenni..."},
        {"HUD_AlmostFainted", "Majdnem elájultál..."},
        {"HUD_Fainted", "Elájultál, és az éjszaka már a nyakadon van!"},

        {"HUD_CantConsume", "Nem tudod elfogyasztani ezt"},
        {"HUD_SunRinsing", "A nap felkel..."},
        {"HUD_CantDoThatYet", "Még nem tudod megtenni."},

        // ════════════════════════
        // OPTIONS
        // ════════════════════════
        {"Options_Title", "Opçőes"},
        {"Options_Video", "Vídeo"},
        {"Options_Sound", "Som"},
        {"Options_Language", "Idioma"},
        {"Options_Controls_Title", "Controlos"},
        {"Options_Resolution", "Resolução"},
        {"Options_Scale", "Escala HUD"},
        {"Options_ScaleSmall", "Pequeno"},
        {"Options_ScaleNormal", "Normal"},
        {"Options_ScaleLarge", "Grande"},
        {"Options_Mute", "Desligar Som"},
        {"Options_Fullscreen", "Ecrã Completo"},
        {"Options_Vsync", "Vsync"},
        {"Options_Close", "Fechar"},
        {"Options_Back", "Atrás"},
        {"Options_Back_Gamepad", "<sprite name=\"/buttonEast\"> Atrás"},
        {"Options_Close_Gamepad", "<sprite name=\"/buttonEast\"> Fechar"},
        {"Options_DeleteSlotBack_Gamepad", "<sprite name=\"/buttonWest\"> Eliminar \r\n<sprite name=\"/buttonEast\"> Atrás"},
        {"Options_ChromaticAberration", "Desativar Bordas Desfocadas"},
        {"Options_DisableSmoothCamera", "Desativar Movimento de Câmera Suave Desativar Movimento de Câmera Suave"},


        {"PauseMenu_Title", "Paused"},
        {"PauseMenu_Resume", "Resume"},
        {"PauseMenu_Save", "Játék mentése"},
        {"PauseMenu_BackToMenu", "Mentés és kilépés"},

        // ════════════════════════
        // VEGGIEPEDIA - LEVEL UP
        // ════════════════════════
        {"LevelUpSkill_Title", "Szintlépés!"},
        {"LevelUpSkill_MaybeLater", "Talán később!"},

        // ════════════════════════
        // BOSS NAMES / DESC
        // ════════════════════════
        {"SkullyBossNameDesc", "Skully, Drakula egyik komor tábornoka, a Skullkers és az elveszett lelkek örök seregének parancsnoka."},
        {"BugbugBossNameDesc", "Bugbug, a csúszómászók királya és most Drakula egyik kedvenc háziállata. Falánk éhségét csak az a vágya múlja felül, hogy még több rokonát nemzze."},
        {"GrovekeeperBossNameDesc", "A hatalmas Grove Keeper, egykor a természet és a kedvesség példaképe, ma már csak önmagának puszta héja Drakula kegyetlen parancsainak markában. Óvakodj mérgező indáitól."},
        {"SandrhinoBossNameDesc", "A mitikus Sandrhino, egy éteri lény, amely egyformán vad, erős és poros. Bosszantóan hajlamos szaporodni, ha méltó ellenféllel kerül szembe."},
        {"HogriderBossNameDesc", "Hog Rider, a kegyetlen. Ez a durva ork-bőrű olyannyira elsajátította a vadállatlovaglás művészetét, hogy a vérfarkasok és a disznófarkasok egyaránt elfogadják vezető szerepét, mint alfamalacot."},
        {"ElCapitanBossNameDesc", "Az északi tengerek mitikus csapásaként ismert El Capitan gyilkosok, csavargók és bőrbe öltözött divatbakik vegyes csapata felett uralkodott."},
        {"YeetusBossNameDesc", "Nem tévesztendő össze a közönséges jetivel, ez a kegyetlen vadállat a furcsa szülési rituáléiról ismert, amelyek többnyire abból állnak, hogy újszülöttjüket a magasba dobálják a levegőbe."},
        {"DraculaBossNameDesc", "A Sötétség Pátriárkája, a Sanguinary King, az Árnyak Mestere... vagy ahogyan nagyon rövid zenei karrierje alatt ismerték, Lil' D."},

        {"ImpNameDesc", "Az Impek minden erős Sötét Nagyúr seregének magját alkotják. Ők a démonivadékok egy olyan formája, amely képes elsöprő kegyetlenségre, fondorlatos cselszövésre és gyilkos cselszövésekre."},

        {"CactoosNameDesc", "A kaktuszok a kaktusz növény kiforrott és némileg érző változata. Bár még mindig növénynek számítanak, ezeknek a jószágoknak a hozzáállása nagyon hasonlít az állatias védekezéshez fiatalabb, fejletlen társaikkal szemben."},
        {"CactoosCampNameDesc", "A kaktuszok vadon élő megfelelője, sokkal szelídebb hozzáállással más élőlényekkel szemben, és sznob szemlélettel az értelmetlen, éretlen változatokkal szemben."},

        {"EgglingNameDesc", "Az Egguardók mélységesen bizonytalan jószágok, akik nem bírják elviselni, hogy a fejük formáját gyakran összehasonlítják egy Egglingével. Bár hagyományos frizuraválasztásuk nem segít az ügyükön, frusztrációjukat gyakran a növények felgyújtásával vezetik le."},
        {"EgglingCampNameDesc", "Az Egguardo vadon élő megfelelője, általában kevésbé bizonytalan a fejformájával kapcsolatban, ezért kevésbé agresszív."},

        {"GrannlingNameDesc", "A pigmák első látásra ártalmatlannak tűnhetnek, de közismerten megtámadják a rokonokat és az idegeneket egyaránt egy ősi kínzási technikával, amelyet általában úgy ismernek, hogy újratöltöd a tányért, mielőtt befejeznéd, ami a túltáplálás miatt lassú, fájdalmas halálhoz vagy legalábbis egy meglehetősen hosszadalmas emésztéshez vezet."},
        {"GrannlingCampNameDesc", "A pigma vad megfelelője, kevésbé hajlamos a családi vacsorák törpe hagyományaira, és nem annyira hajlamos arra, hogy villaszerű fegyverével leszúrjon téged."},

        {"LemoneeNameDesc", "A leemonapék a vérszívó főemlősök egy furcsa faja, amely rákapott a délutáni teák ízére, ami erősen ellentmond egyébként vad táplálkozási szokásaiknak. A kézügyességük majomfélékhez képest valóban figyelemre méltó, különösen, ami a rendkívül hatékony gyümölcshámozóikat illeti."},
        {"LemoneeCampNameDesc", "A Leemonape vadon élő megfelelője, amely ugyancsak kevésbé hajlamos a vérszívásra és a délutáni teázásra."},

        {"SkullionNameDesc", "Alacsony termetük miatt a koponyaskalpárok gyakran alkotnak kis törzseket, amelyek osztoznak az állati koponyák és a koponyalevesek primitív szeretetében. A közhiedelemmel ellentétben nem a saját koponyájukat skalpolják, hanem helyette az őseik koponyáját viselik rögtönzött sisakként."},
        {"SkullionCampNameDesc", "A Skull-Scalperek vad megfelelője, aki a törzsi életmódról és az alkalmi Skullion-levesekről lemondva a szocializálódás és a tábortűzparti kedvéért."},

        {"WolfsbeanNameDesc", "A farkaskutyák mindig falkában utaznak, hogy leigázzák zsákmányukat. A karmaik nem különösebben élesek, de az agyaraik egy ősi átkot hordoznak, amely képes bármilyen állatot a falkájuk tagjává változtatni, bár az ebből eredő átalakulások gyakran kiszámíthatatlanok és nevetségesen néznek ki, mint például a wereduckok és a békakutyák."},
        {"WolfsbeanCampNameDesc", "A farkaskutya vad megfelelője, aki úgy döntött, hogy más fajokkal együtt csatlakozik egy falkához, és általában megtartja magának az agyarait."},

        {"ImplingNameDesc", "Az Implingek az Imp-félék egy alacsonyabb rendű formája, akiket örökre köt a Sötét Nagyúr iránti elkötelezettségük, valamint a homályos eszük."},

        {"BuglingNameDesc", "Buglings are the skittering spawn of BugBug’s foul eggs. While small and seemingly harmless on its own, they quickly become an overwhelming threat when faced in large numbers."},

        {"GoateeNameDesc", "A kecskegidák szeszélyes faj, fejlett intelligenciával és a mágikus művészetekre való hajlammal, bár táplálkozási szokásaik és az órarágó okozta falánkságuk miatt gyakran elvetik őket, mint fűimádó hippiket."},
        {"GoateeCampNameDesc", "A kecskebéka vad megfelelője, ugyanolyan nagyra értékeli a mágiát és a füvet, de leginkább annak gáznemű formáit."},

        {"SoulreaperNameDesc", "A Lélekkaparók valóban ironikus nevet kaptak, mivel ők maguk is egy-egy hatalmas lélek megnyilvánulása, mindannyian örökre szolgaságra kötelezve a holtak zord birodalmának kapuőreiként. Ezek a hatalmas lények állítólag nem engedelmeskednek másnak, csak áldozatuk lelkének hívó szavának, de vannak olyan pletykák, hogy egy ősi sötét varázsló a múltban képes lehetett parancsolni nekik."},

        {"UndertakersNameDesc", "Az Undertakerek egy ősi madárfaj, amely mindig is különös módon nagyra értékelt minden morbid, hátborzongató és vasárnap esti birkózást."},

        {"HotheadsNameDesc", "A forrófejűek a piromancia iránti mélységes elismerésükről, kiemelkedő fájdalomtűrésükről, tagadhatatlanul szörnyű indulatukról és nagyszerű zenei ízlésükről ismertek."},

        {"LeeknessMonsterNameDesc", "A leghosszabb idők óta a Leekness-szörnyeket egy népszerű mítoszhoz kötik, amelyben egy tó és egy furcsa sziluett szerepel. Ez a mítosz azóta eloszlott, mivel az emberek rájöttek, hogy csak távolról fotózták le a büdös nyelvüket."},

        {"MermanjoNameDesc", "Félig ember, félig hal, csakhogy tényleg ők húzták a rövidebbet, hogy melyik felét tartsák meg."},

        {"Wack'o'sNameDesc", "A Wack'o-k vérszomjas, őrült szemű, robbanékony személyiségükről ismertek, valamint arról, hogy szeretnek hosszú sétákat tenni a tengerparton."},

        {"CornycobNameDesc", "Rendkívül változékony faj, heves viták során könnyen robbanásszerű reakciókra sarkallják őket. A Cornycobok arról ismertek, hogy spontán módon több kisebb formára, úgynevezett Cornypopsra hasadnak."},

        {"FrootlingNameDesc", "Kiszámíthatatlan faj, amely egyformán vonzódik a sötét mágiához és a fényes tárgyakhoz, a Frootlingok hevesen hódolnak a Káosz imádatának és a túlságosan összetett napszemüvegeknek."},

        {"MellowNameDesc", "A testsúlyuknyi Marsh'o'mellows elfogyasztása után tanúsított viselkedésükről kapták a nevüket, és ezek a lógó lények valójában elég agresszívek, amíg nem laknak jól. Színes bőrszínük egyrészt a megszorító étrendjükben található természetes pigmenteknek, másrészt az általa okozott állandó emésztési zavaroknak köszönhető."},

        {"BatNameDesc", "Félig denevér, félig farkas, félig vámpír, és egyáltalán nem tudja, hogyan működik a matematika."},
        {"BeetleNameDesc", "GubGubs are colorful critters that share a lot of similarities with most ancient species of beetles, with the exception of those found on a particular shade of yellow submarines."},
        {"FrostlingNameDesc", "A majdnem olyan vastag bundájukkal, mint az eszük, a Frostlingek jól felkészültek a havas időjárásra, a zord körülményekre és a spontán hógolyócsatákra egyaránt."},
        {"GhostavoNameDesc", "Az egykor kegyetlen csirkefogók szedett-vedett csoportja, a Ghostavos ma már elveszett lelkekként járja a vidéket, és gyakran dicsérik őket átláthatóságukért."},
        {"HoglingNameDesc", "Az Erdély vadászterületein elterjedt törzs, a Raiderek egyformán veszélyt jelentenek az ártatlan járókelőkre, az apró jószágokra és a védtelen hűtőszekrényekre."},
        {"NecroskullyNameDesc", "A gyakran elírásnak vélt Nekrominkerek valójában szokatlan rituális gyakorlataik miatt érdemelték ki a nevüket, amelyek többnyire darált koponyákból és gyümölcssalátákból állnak."},

        {"SandGolemNameDesc", "Ezek a mogorva, terjedelmes alakok a legmeredekebb dűnéken és a legszárazabb sivatagokban is megtalálhatók, de az ilyen zord körülmények eléggé bunkóvá tehetik az embert, különösen homokviharok idején."},
        {"TreeEntNameDesc", "Bár bonyolult földalatti alagútrendszereken keresztül mozognak, a Treeant valójában leginkább a fával rokon, és nem annyira a hangyákkal."},

        {"OverDome_Full", "Lélekgát"},

        {"Biome_HuntsmanGrove", "Zöld liget" },
        {"Biome_MonasteryGraveyard", "Kolostortemető" },
        {"Biome_GlowbugForest", "Glowbug erdő" },
        { "Biome_SouthernBarrens", "Déli puszták" },
        {"Biome_HuntingGrounds", "Vadászterület" },
        {"Biome_SilverbaneBay", "Silverbane-öböl" },
        {"Biome_CastleGardens", "Kastélykertek" },
        {"Biome_SnowscaleTundra", "Hóskála-tundra" },

        // ════════════════════════
        // WEATHER
        // ════════════════════════
        {"Weather_ClearSkies", "Tiszta égbolt"},
        {"Weather_ClearSkies_Desc", "Egy felhő sincs a láthatáron, stabil időjárás, sem előnyökkel, sem hátrányokkal."},

        {"Weather_Rainstorm", "Esőszakadás"},
        {"Weather_Rainstorm_Desc", "Erőteljes esőzések tartják állandóan vízzel telve az összes mezőt, de a mennydörgések találat esetén elkábíthatnak."},

        {"Weather_DryWinds", "Száraz szelek"},
        {"Weather_DryWinds_Desc", "Kemény szél és homokviharok, amelyek miatt extra vizet kell költened a zöldségeidre."},

        {"Weather_FoggyPatch", "Ködös terület"},
        {"Weather_FoggyPatch_Desc", "Sűrű köd, amely csökkenti a látótávolságot, és elrejti előled az ellenséges jelzőket."},

        {"Weather_PlagueOfLocusts", "Sáskajárás"},
        {"Weather_PlagueOfLocusts_Desc", "Egy soha véget nem érő pestis sáskajárás sújtja a növényeidet, minden éjjel 1 pont nem halálos sebzést okozva."},

        {"Weather_BloodMoon", "Véres hold"},
        {"Weather_BloodMoon_Desc", "Egy erőt adó állapot, amely tartósan felerősíti a mozgási sebességedet, de növeli az éhségköltségeidet is."},

        // ════════════════════════
        // WARDROBE
        // ════════════════════════
        {"Wardrobe_Title", "Szekrény"},
        {"Wardrobe_TitleShop", "Feloldható"},
        {"Wardrobe_Selected", "Kiválasztott"},
        {"Wardrobe_Owned", "Saját"},
        {"Wardrobe_OpenWindow", "Szekrény"},
        {"Wardrobe_Buy", "Jelmez feloldása"},
        {"Wardrobe_Select", "Válassza ki a jelmezt"},

        {"Wardrobe_Costumes_Tab", "Jelmezek"},
        {"Wardrobe_Classes_Tab", "Osztályok"},

        {"Wardrobe_Classes_Level", "Szint [X]"},
        {"Wardrobe_Classes_LevelClass", "Osztály szint [X]"},
        {"Wardrobe_Class_Buy", "Osztály feloldása"},
        {"Wardrobe_Class_Select", "Osztály kiválasztása"},

        {"Default_Costume", "Voltaire köpenye"},
        {"Default_Costume_Desc", "Egy fiatal vámpír öltözéke, amelyet valószínűleg a matriarchájuk választott."},

        {"Ghost_Costume", "Kísértő csepp"},
        {"Ghost_Costume_Desc", "Olcsó választás azok számára, akik trükköket szeretnének bemutatni vagy csemegéket gyűjteni."},

        {"Paperbag_Costume", "BagHead"},
        {"Paperbag_Costume_Desc", "Szükséged lesz hozzá egy táskára?"},

        {"Morgana_Costume", "Morgana"},
        {"Morgana_Costume_Desc", "Egy tagadhatatlanul hóbortos, vegetáriánus vámpírnő."},

        {"Pirate_Costume", "VoltaiRRR"},
        {"Pirate_Costume_Desc", "Yarr matey, errefelé harapdálják a nyakadat!"},

        {"Pumpkin_Costume", "Wack'o Hat'o"},
        {"Pumpkin_Costume_Desc", "A legtöbb faragási baleset nem végződik ilyen jól."},

        {"Unicorn_Costume", "Egyszarvú pulóver"},
        {"Unicorn_Costume_Desc", "Varázslatos jelmez egy varázslatos lénynek. Köszönjük, hogy támogatod a játékot!"},

        {"Morgana_Unicorn_Costume", "Egyszarvú pulóver (Morgana)"},
        {"Morgana_Unicorn_Costume_Desc", "Egy varázslatos jelmez egy varázslatos lénynek. Köszönjük, hogy támogatod a játékot!"},

        {"Pyromancer_Costume", "Pyromancer"},
        {"Pyromancer_Costume_Desc", "Voltaïr, egy lángolóan forró varázsló hitvallással."},

        {"Default_Class", "Alapértelmezett"},
        {"Default_Class_Desc", "Csak a szokásos, barátságos vámpír a szomszédból!"},

        {"Pyromancer_Class", "Pyromancer"},
        {"Pyromancer_Class_Desc", "Egy vámpír evolúció, amely Voltaïrt lángoló varázslóvá változtatja, erejét távolsági támadásokra és egy perzselő tűzfal képességre összpontosítja, amely képes egyszerre károsítani és megrémíteni minden rosszfiút, aki hozzáér a lángjaihoz."},

        // ════════════════════════
        // ALCHEMY TABLE
        // ════════════════════════
        {"Alchemy_Title", "Alkímia táblázat"},
        {"Alchemy_Craft", "Craft"},
        {"Alchemy_OpenWindow", "Alkímia asztal"},

        // ════════════════════════
        // BOONS
        // ════════════════════════
        {"Boons_Title", "Reliquarium"},
        {"Boons_Unlock", "Unlock"},
        {"Boons_OpenWindow", "Reliquarium"},
        {"Boons_BoonTitle", "[X] Szint [Y]"},
        {"Boons_BoonTitle_2", "[X]\r\n([Y]/[Z])"},
        {"Boons_BoonLockedByLevel", "Szükséges szint [X] a feloldáshoz"},
        {"Boons_SlotCompleted", "Teljesített"},

        {"Boon_Experience", "Megszerzett tapasztalat"},
        {"Boon_Experience_Desc", "Növeli a megszerzett XP-t [X] szintenként"},
        {"Boon_MovementSpeed", "Mozgás sebesség"},
        {"Boon_MovementSpeed_Desc", "Mozgássebesség növelése [X] szintenként"},
        {"Boon_DomeHealth", "Lélekgát találatpontok"},
        {"Boon_DomeHealth_Desc", "Növeli a lélekgátak találati pontjait [X] szintenként"},
        {"Boon_HouseHeart", "Szív kő"},
        {"Boon_HouseHeart_Desc", "Csökkenti a ház HP-jának helyreállítási költségét [X] anyagok"},
        {"Boon_HouseHeart_Desc_1", "Feloldja a szívkövet, hogy a ház HP-ját anyagokkal állítsa helyre."},
        {"Boon_BerryHungerRestore", "Varjasbogyókkal helyreállított éhség"},
        {"Boon_BerryHungerRestore_Desc", "Növeli az éhség helyreállítását [X] szintenként"},
        {"Boon_DroplingSpawnFromPlant", "Droplings Spawned"},
        {"Boon_DroplingSpawnFromPlant_Desc", "Növeli a Droplings Spawned-t [X] szintenként"},
        {"Boon_CurrencyDropped", "Eldobott lélekkövek"},
        {"Boon_CurrencyDropped_Desc", "A lélekövek száma növekszik [X] szintenként"},
        {"Boon_GlobalCooldownReduction", "Globális lehűlés csökkentése"},
        {"Boon_GlobalCooldownReduction_Desc", "A globális lehűlések csökkentése [X] szintenként"},
        {"Boon_GlobalPlantHealth", "Globális növényi egészség"},
        {"Boon_GlobalPlantHealth_Desc", "Növeli a globális növényi egészséget [X] szintenként"},
        {"Boon_ReduceHungerPerDay", "Éhínség csökkentése minden nap"},
        {"Boon_ReduceHungerPerDay_Desc", "Csökkentsd az éhezést minden nap [X] szintenként"},
        {"Boon_IncreaseInventory", "Extra leltár"},
        {"Boon_IncreaseInventory_Desc", "Szintenként +4 résszel bővítheted a leltáradat"},
        {"Boon_IncreaseDropBaits", "C'thul ételek"},
        {"Boon_IncreaseDropBaits_Desc", "Növeli a C'thul Food Dropped értékét [X] szintenként"},
        {"Boon_IncreaseDropResources", "Eldobott építési nyersanyagok"},
        {"Boon_IncreaseDropResources_Desc", "Növeli az eldobott nyersanyagokat [X] szintenként"},
        {"Boon_IncreaseXPCompost", "Extra komposzt XP"},
        {"Boon_IncreaseXPCompost_Desc", "Növeli a kapott komposzt XP-t [X] szintenként "},
        {"Boon_IncreaseAmountWaterFromWell", "Extra víz a kutakból"},
        {"Boon_IncreaseAmountWaterFromWell_Desc", "Növeli a kutakból származó vizet [X] szintenként"},
        {"Boon_IncreaseMaterialsYieldFromConstructions", "Extra anyagok tervrajzokból"},
        {"Boon_IncreaseMaterialsYieldFromConstructions_Desc", "Növeli a tervrajzokból kapott napi anyagokat a következővel [X] szintenként"},
        {"Boon_IncreaseAttackSpeedEyeOfRauson", "Rauson szeme támadási sebessége "},
        {"Boon_IncreaseAttackSpeedEyeOfRauson_Desc", "Rauson szeme támadási sebességének növelése [X] szintenként"},
        {"Boon_IncreaseXpStatues", "Szentély XP buff"},
        {"Boon_IncreaseXpStatues_Desc", "Növeli a szentélyek által buffolt XP-t a következővel [X] szintenként"},
        {"Boon_ReduceHungerCostCompleteConstructions", "Építési költség csökkentése"},
        {"Boon_ReduceHungerCostCompleteConstructions_Desc", "Csökkenti az építési akciók éhségköltségét [X] szintenként"},
        {"Boon_ReduceCostCraftingPlanks", "A deszkák költségének csökkentése"},
        {"Boon_ReduceCostCraftingPlanks_Desc", "Csökkentsd a deszkák készítéséhez szükséges anyagok mennyiségét a következővel [X] szintenként"},
        {"Boon_ReduceCostCraftingBricks", "Csökkentsd a tégla költségét"},
        {"Boon_ReduceCostCraftingBricks_Desc", "Csökkentsd a téglák készítéséhez szükséges anyagok mennyiségét a következőkkel [X] szintenként"},

        // ════════════════════════
        // HOUSE HEART
        // ════════════════════════
        {"HouseHeart_Locked", "Szívkő zárva"},
        {"HouseHeart_Repair", "1 HP helyreállítása"},
        {"HouseHeart_Full", "Szívkő"},

        // ════════════════════════
        // FISHING
        // ════════════════════════
        {"Fishing_toFish", "C'thul etetésére"},
        {"Fishing_toContinue", "a folytatáshoz"},

        // ════════════════════════
        // COMPOST
        // ════════════════════════
        {"Composting_All", "Komposztálj minden magot"},
        {"Composting_One", "1 mag komposztálása"},
        {"Composting_Popup", "Komposztált x[X] [Y]! +[W]XP"},

        // ════════════════════════
        // COFFIN
        // ════════════════════════
        {"Coffin_Title", "Koporsó"},
        {"Coffin_Embrace_Night", "Alvás"},
        {"Coffin_Embrace_Day", "Alvás"},

        // ════════════════════════
        // CHOICE AFTER DEATH
        // ════════════════════════
        {"ChoiceAfterDeath_Select", "Kiválaszt"},
        {"ChoiceAfterDeath_RestartDay", "Nap újraindítása"},
        {"ChoiceAfterDeath_RestartWeek", "Restart hét"},
        {"ChoiceAfterDeath_RestartDesc", "Újrajátszás napról [D], Hét [W]"},
        {"ChoiceAfterDeath_RestartDayXPDesc", "(-) 25% XP elvesztése"},
        {"ChoiceAfterDeath_RestartWeekXPDesc", "(+) 100% XP megtartása"},
        {"ChoiceAfterDeath_RestartDayLootDesc", "(-) 75% zsákmány elvesztése"},
        {"ChoiceAfterDeath_RestartWeekLootDesc", "(-) 25% zsákmány elvesztése"},
        {"ChoiceAfterDeath_Forget", "VÁLASZD A FELEJTÉST"},
        {"ChoiceAfterDeath_DontForget", "EMLÉKEZNI AKARSZ"},

        // ════════════════════════
        // CONSTRUCTIBLES
        // ════════════════════════
        {"Constructible_Title", "BLUEPRINTS"},
        {"Constructible_Buy", "Tervrajz feloldása"},
        {"Constructible_Select", "Helyezd el a tervrajzot"},
        {"Constructible_MaterialsRequired", "Szükséges anyagok:"},
        {"Constructible_Well", "Vízkút"},
        {"Constructible_WellDesc","Megmentette a kút!\r\nA vízkutak meghatározott mennyiségű vizet biztosítanak neked, és minden éjszakai ciklus után automatikusan feltöltődnek."},
        {"Constructible_BatShrine", "Denevér szentély"},
        {"Constructible_BatShrineDesc","Nem a baseball-féle.\r\nEz a szentély 10%-kal több XP-t ad neked az aktuális térképen található összes forrásból."},
        {"Constructible_CatShrine", "Macska szentély"},
        {"Constructible_CatShrineDesc","Boldog cica, álmos cica, dorombolj dorombolj dorombolj!\r\nEz a szentély 10%-kal több XP-t ad neked az aktuális térképed minden forrásából."},
        {"Constructible_DogShrine", "Kutya szentély"},
        {"Constructible_DogShrineDesc","Ki engedte ki a szentélyeket?\r\nEz a szentély 10%-kal több XP-t ad neked az aktuális térképed összes forrásából."},
        {"Constructible_GargoyleStatue", "Rauson szeme"},
        {"Constructible_GargoyleStatueDesc","Egy nagy szem, szemhéj nélküli, lángba borult.\r\nA Rauson szeme távoli lövedékekkel védi a termésedet."},
        {"Constructible_Mine", "Kísértetjárta bánya"},
        {"Constructible_MineDesc","Csak bányászd a saját dolgodat. A Haunted Mine minden nap nagy mennyiségű követ biztosít számodra."},
        {"Constructible_Lumbermill", "Kísérteties fűrészmalom"},
        {"Constructible_LumbermillDesc","Vágj apróra! Egy kísérteties fűrészmalom minden nap nagy mennyiségű fát ad neked."},
        {"Constructible_SoulCollector", "Lélekgyűjtő"},
        {"Constructible_SoulCollectorDesc","Lelki könyörületet aratni! A Lélekgyűjtő az éjszaka folyamán legyőzött rosszfiúknak Souldust és Soulscrapot ad."},

        // ════════════════════════
        // MERCHANT WINDOW
        // ════════════════════════
        {"MerchantWindow_Title", "Ylga boltja"},
        {"MerchantWindow_Purchase", "Vásárlás"},


        // ════════════════════════
        // EVENT POPUP UI
        // ════════════════════════
        {"EventUI_DaysToLeave", "Elhagyja a [X] napokban"},

    };


    /// <summary>
    /// Holds the display names of the player character, relatives, bosses, enemies and NPCs, almost
    /// all keyed with a Name suffix. Many of these names have a matching description in UI_BR under
    /// the same key plus Desc, so showing a creature card takes one lookup in each table. Only keys
    /// must be unique; values may repeat, as "DraculasBatName" and "BatName" both map to "Werebat".
    /// The readonly modifier fixes only the field's reference. Entries can still be added, removed
    /// or replaced through the dictionary's own methods, and every reader sees such changes because
    /// there is a single shared instance.
    /// </summary>
    public static readonly Dictionary<string, string> CharactersBR =
        new Dictionary<string, string>
    {
        {"RewardsName", "Jutalmak" },

        // ════════════════════════
        // CHARACTERS
        // ════════════════════════
        {"VoltaireName", "Voltaire"},
        {"FrankandSteinName", "Frank és Stein"},
        {"FrankName", "Frank bácsi"},
        {"SteinName", "Stein bácsi"},
        {"MrViktorName", "Viktor úr"},

        // ════════════════════════
        // BOSS NAMES
        // ════════════════════════
        {"SkullyBossName", "Skully"},
        {"BugbugBossName", "BugBug"},
        {"GrovekeeperBossName", "Grove Keeper"},
        {"SandrhinoBossName", "Sandrhino"},
        {"HogriderBossName", "Hogrider"},
        {"ElCapitanBossName", "El Capitan"},
        {"YeetusBossName", "Yeetus"},
        {"DraculaBossName", "Drakula"},

        // ════════════════════════
        // ENEMY NAMES
        // ════════════════════════
        { "ImpName", "Imp" },

        { "CactoosName", "Cactatoos" },
        { "CactoosCampName", "Vad kaktuszok" },

        { "EgglingName", "Egguardo" },
        { "EgglingCampName", "Vad Egguardo" },

        { "GrannlingName", "Pigma" },
        { "GrannlingCampName", "Vad Pigma" },

        { "LemoneeName", "Leemonape" },
        { "LemoneeCampName", "Vad Leemonape" },

        { "SkullionName", "Skull-Scalper" },
        { "SkullionCampName", "Vad Koponya-Skalpár" },

        { "SkullyMinionsName", "Skullker" },

        { "WolfsbeanName", "Wolfhound" },
        { "WolfsbeanCampName", "Vad Farkaskutya" },

        { "ImplingName", "Impling" },

        { "BuglingName", "Bugling" },

        { "GoateeName", "Kecskeszakáll" },

        { "SoulreaperName", "Soulreaper" },

        // ════════════════════════
        // ENEMY NAMES
        // ════════════════════════
        { "WareboarsName", "Wereboar" },
        { "UndertakersName", "Undertaker" },
        { "HotheadsName", "Hothead" },
        { "ElCapitansChestName", "El Mimico" },
        { "DraculasBatName", "Werebat" },
        { "FrootlingName", "Frootling" },
        { "LeeknessMonsterName", "Szemérmetlen Szörnyeteg" },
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

        // ════════════════════════
        // NPCS
        // ════════════════════════
        { "EventGiveBulk_Name", "Elga" },
        { "EventFindPet_Name", "Olga" },
        { "EventMerchant_Name", "Ylga" },


    };
}
