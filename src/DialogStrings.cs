/*
 * Stores two static lookup tables that map dialog keys to the text shown for them, and derives a
 * short code from the name of a key. Each key is made of segments joined by underscores.
 * GetSpeakingCharacter reads the third segment, so the way keys are named is data the code relies
 * on, not just a convention. Both tables are filled once by collection initializers when the class
 * is first used, and nothing in the class changes them afterwards. GetSpeakingCharacter searches
 * only the keys of DialogSentencesEN, so a key must exist there for that method to find it,
 * whichever table supplies the text.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The class is static and can't be instantiated; all its state lives in the two field
/// initializers. If any initializer throws, for example because of a repeated key, the type
/// initializer fails. From then on every access to any member of the class throws
/// TypeInitializationException, not only the first one.
/// </summary>
public static class DialogStrings
{
    /// <summary>
    /// Maps each dialog key to its display text. The dictionary uses the default string comparer,
    /// which is ordinal and case-sensitive, so "DialogTutorial01_01_V" and "dialogtutorial01_01_v"
    /// are different keys. Each { key, value } pair becomes an Add call, and a repeated key throws
    /// ArgumentException while the type is being initialized. The readonly modifier only fixes the
    /// reference. Because the field is public, any caller can still add, remove or overwrite
    /// entries. Values may contain "\r\n" line breaks and bracketed tokens such as [X], [REWARD],
    /// [EVENTITEM], [MISSINGX], [X1] or [XENUMITEMSMISSING]. These are stored as written; this
    /// class never replaces them.
    /// </summary>
    public static readonly Dictionary<string, string> DialogSentencesEN = new()
    {
        // Tutorial 01 - Grove Keeper
        { "DialogTutorial01_01_V", "Egy hordozó varjú! Mi az ott a csőrén?" },
        { "DialogTutorial01_02_V", "Úgy néz ki, mint egy levél Frank és Stein bácsitól." },
        { "DialogTutorial01_03_S", "Kedves Voltaire, a varjak azt üzenik, hogy eljutottál a Temetőbe anélkül, hogy a vérdisznók felfaltak volna." },
        { "DialogTutorial01_04_F", "Ez nagy szerencse, de a legkedvesebb Frank bácsikád szeretne emlékeztetni téged, hogy a ház kulcsait kényelmesen a szőnyeg alatt hagyta." },
        { "DialogTutorial01_05_S", "Legkedvesebb Stein bácsikád pedig szeretné emlékeztetni legbüdösebb Frank bácsikádat, hogy a szőnyeg a házon BELÜL van, így mindenképpen be kell törnöd." },
        { "DialogTutorial01_06_F", "Függetlenül attól, hogy vélhetően milyen hibákat követtem el, fontosnak tartom, hogy megtanulj egyedül is túlélni, tekintettel a közelmúltbeli... étvágyváltozásodra." },
        { "DialogTutorial01_07_S", "Azzal kellene kezdened, hogy meg tudod termeszteni a saját kajádat, ezért leírok néhány útmutatót, hogyan kezdj hozzá." },
        { "DialogTutorial01_08_F", "Ez a varjú egy kis zacskó varjúbogyót hordoz, hogy segítsen átvészelni a napot, szóval ne felejtsetek el enni, amikor csak megkívánjátok." },
        { "DialogTutorial01_09_FS", "Most pedig rajta, kölyök, és sok szerencsét!\r\n- XOXO, Frank és Stein bácsi" },
        
        { "DialogTutorial01_01p_V", "Egy hordozó varjú! Mi az ott a csőrén?" },
        { "DialogTutorial01_02p_V", "Úgy néz ki, mint egy levél Frank és Stein bácsitól." },
        { "DialogTutorial01_03p_S", "Kedves Voltaire, a varjak azt üzenik, hogy eljutottál a temetőbe anélkül, hogy a vérdisznók megettek volna." },
        { "DialogTutorial01_04p_F", "Ez nagy szerencse, de azt is mondják, hogy már be is törtél a házba, bár Frank bácsikád kényelmesen a szőnyeg alatt hagyta a kulcsokat." },
        { "DialogTutorial01_05p_S", "Legkedvesebb Stein bácsikád szeretné emlékeztetni legbüdösebb Frank bácsikádat, hogy a szőnyeg a házon BELÜL van, így mindenképpen be kell törnöd." },
        { "DialogTutorial01_06p_F", "Függetlenül attól, hogy vélhetően milyen hibákat követtem el, fontosnak tartom, hogy megtanulj egyedül túlélni, tekintettel a közelmúltban történt... étvágyváltozásodra." },
        { "DialogTutorial01_07p_S", "Azzal kellene kezdened, hogy meg tudod termeszteni a saját kajádat, ezért leírok néhány útmutatót, hogy hogyan kezdj hozzá." },
        { "DialogTutorial01_08p_F", "Ez a varjú egy kis zacskó varjúbogyót hordoz, hogy segítsen átvészelni a napot, szóval ne felejtsetek el enni, amikor csak megkívánjátok." },
        { "DialogTutorial01_09p_FS", "Most pedig rajta, kölyök, és sok szerencsét!\r\n- XOXO, Frank és Stein bácsi" },
        
        // Tutorial 02 - Glowbug Forest
        { "DialogTutorial02_01_V", "Már megint egy levél, biztos nagyon jól haladok!" },
        { "DialogTutorial02_02_F", "Kedves Voltaire, mi a nyáj tartott ilyen sokáig????" },
        { "DialogTutorial02_03_S", "...Ne törődj Frank bácsikáddal, még mindig mérges a szőnyeges dolog miatt." },
        { "DialogTutorial02_04_S", "Nagyszerűen haladsz a gyűjtögetésben, most nézzük meg, hogy tényleg meg tudod-e termeszteni azokat a zöldségeket." },
        { "DialogTutorial02_05_F", "Ezúttal én írom az utasításokat, sokkal hasznosabbnak fogod találni, mint a legutóbbit." },
        { "DialogTutorial02_06_FS", "Mint korábban, a varjak is figyelni fognak téged. Hopp-hopp!\r\n- XOXO, Frank és Stein bácsik (de főleg Frank)" },
        
        { "DialogTutorial02_01p_V", "Már megint egy levél, biztos nagyon jól csinálom!" },
        { "DialogTutorial02_02p_F", "Kedves Voltaire, mi a fene tartott ilyen sokáig???" },
        { "DialogTutorial02_03p_S", "...Ne törődj Frank bácsikáddal, még mindig mérges a szőnyeges dolog miatt." },
        { "DialogTutorial02_04p_S", "Remekül haladsz a gyűjtögetésben, és úgy tűnik, már a magvetéssel is kísérletezel." },
        { "DialogTutorial02_05p_F", "Még több gyakorlatra van szükséged, haver! Ezúttal én írom az utasításokat, sokkal hasznosabbnak fogod találni, mint a legutóbbit." },
        { "DialogTutorial02_06p_FS", "Mint korábban, a varjak figyelni fognak téged. Chop chop!\r\n- XOXO, Frank és Stein bácsik (de főleg Frank)" },
        
        // Tutorial 03 - Grove Keeper
        { "DialogTutorial03_01_V", "Kész is van! Vajon mi lesz a következő?" },
        { "DialogTutorial03_02_S", "Kedves Voltaire, nagyszerű munkát végeztél a magok gondozásában! Már csak annyi időre van szükségük, hogy beérjenek." },
        { "DialogTutorial03_03_S", "A legtöbb zöldségnek egy-két napra van szüksége a növekedéshez, de ez még mindig azt jelenti, hogy ma estig kell kibírnod, hogy betakaríthasd munkád gyümölcsét." },
        { "DialogTutorial03_04_F", "Meséljünk neki... róluk?" },
        { "DialogTutorial03_05_S", "Ezt tényleg le kellett írnod, Frank?" },
        { "DialogTutorial03_06_FS", "Csapdákat kellene *valószínűleg* varázsolnod a veteményes köré, kölyök. Tudod, a biztonság kedvéért!\r\n- XOXO, Frank és Stein bácsik" },
        
        { "DialogTutorial03_01p_V", "Kész! Vajon mi következik?" },
        { "DialogTutorial03_02p_S", "Kedves Voltaire, nagyszerű munkát végeztél a magok gondozásában! Már csak időre van szükségük, hogy beérjenek." },
        { "DialogTutorial03_03p_S", "A legtöbb zöldségnek egy-két napra van szüksége, hogy kifejlődjön, de ez még mindig azt jelenti, hogy ma estig kell kibírnod, hogy betakaríthasd munkád gyümölcsét." },
        { "DialogTutorial03_04p_F", "Ó, és... a varjak azt mondják, hogy te már tudsz róluk." },
        { "DialogTutorial03_05p_S", "Valóban, de az, hogy tisztában vagy a veszéllyel, nem jelenti azt, hogy lazítanod kellene a védekezésben." },
        { "DialogTutorial03_06p_FS", "*valószínűleg* csapdákat kellene varázsolnod a termés köré, kölyök. Tudod, csak a biztonság kedvéért!\r\n- XOXO, Frank és Stein bácsi" },
        
        // Tutorial 04 - Grove Keeper
        { "DialogTutorial04_01_V", "Ez elég könnyű volt. Még jó, hogy figyeltem a nyári tábori bűvész órákon!" },
        { "DialogTutorial04_02_S", "Kedves Voltaire, úgy tűnik, minden készen áll! Kellemetlen lett volna végigcsinálni ezt a sok munkát, csak hogy most elveszítsd a termést, fiam." },
        { "DialogTutorial04_03_F", "Ha már a kínosról beszélünk, egész idő alatt valaminek a tetején ültünk, és kezdem érezni, hogy bizsereg a lábam." },
        { "DialogTutorial04_04_S", "Várj, ez... az isten szerelmére, Frank!" },
        { "DialogTutorial04_05_S", "Nézd kölyök, ez a varjú egy kézikönyvet cipel, amit *valaki* rendelt a kedvenc telemarketing csatornáján." },
        { "DialogTutorial04_06_F", "Hé! Jó üzletet csináltam vele, egy életre szóló előfizetéssel a Reaper's Digestre!" },
        { "DialogTutorial04_07_FS", "Kérlek, nézd meg a kézikönyvet, amíg mi egy új csomagot készítünk.\r\n- XOXO, Frank és Stein bácsik" },
        
        { "DialogTutorial05_01_V", "Ez a varjú is cipel valamit. Remélem, nem egy másik kézikönyv, mert a köpenyemnek elfogytak a zsebei!" },
        { "DialogTutorial05_02_F", "Kedves Voltaire, teljesen függetlenül attól, amin ültünk, a kedvenc nagybátyád tényleg megtalálta a ház kulcsait!" }, 
        { "DialogTutorial05_03_S", "Igen, micsoda szerencse. A jó hír az, hogy most már bejuthatsz a ház belsejébe." },
        { "DialogTutorial05_04_S", "A rossz hír az, hogy a bácsikád már nem tud hozzáférni a fürdőszobához, mivel az a kulcs láthatóan a szőnyeg alatt van." },
        { "DialogTutorial05_05_F", "Ehum... Igen, ez az egész egy szörnyű rejtély, gyanítom, hogy valaki egy erős kulcscserélő varázslatot alkalmazott valamikor azután, hogy határozottan ott hagytam a megfelelő kulcsokat." },
        { "DialogTutorial05_06_S", "Nézd pajti, hosszú nap volt, de a termésnek még időre van szüksége, hogy megnőjön." },
        { "DialogTutorial05_07_S", "A házban van egy koporsó tiszta lepedőkkel, talán pihenned kellene holdkelte előtt." },
        { "DialogTutorial05_08_FS", "Ó és... aludjatok jól, szükségetek lehet minden erőtökre!\r\nXOXO, Frank és Stein bácsik" },
        
        { "DialogTutorial05_01p_V", "Ez a varjú is visz valamit. Remélem, nem egy másik kézikönyv, a köpenyemnek nincs zsebe!" },
        { "DialogTutorial05_02p_F", "Kedves Voltaire, teljesen függetlenül attól, amin ültünk, a kedvenc nagybátyád tényleg megtalálta a ház kulcsait!" }, 
        { "DialogTutorial05_03p_S", "Ez a jó hír, bár értelmetlen, hiszen korábban már betörtél a házba." },
        { "DialogTutorial05_04p_S", "A rossz hír az, hogy a bácsikád már nem tud bejutni a fürdőszobába, mivel az a kulcs láthatóan a szőnyeg alatt van." },
        { "DialogTutorial05_05p_F", "Ehum... Igen, ez az egész egy szörnyű rejtély, gyanítom, hogy valaki egy erős kulcscserélő varázslatot alkalmazott valamikor azután, hogy határozottan ott hagytam a megfelelő kulcsokat." },
        { "DialogTutorial05_06p_S", "Nézd pajti, hosszú nap volt, de a termésnek még időre van szüksége, hogy megnőjön." },
        { "DialogTutorial05_07p_S", "A házban van egy koporsó tiszta lepedőkkel, talán pihenned kellene holdkelte előtt." },
        { "DialogTutorial05_08p_FS", "Ó és... aludjatok jól, szükségetek lehet minden erőtökre!\r\nXOXO, Frank és Stein bácsik" },
             
        // Tutorial 06 - Grove Keeper
        { "DialogTutorial06_01_V", "Azok a dögök a termésemért jöttek! Frank bácsinak és Stein bácsinak magyarázkodnia kell." },
        { "DialogTutorial06_02_S", "Kedves Voltaire, örömmel halljuk, hogy nagyrészt életben vagy." },
        { "DialogTutorial06_03_F", "Én személy szerint nagyon örülök, hogy a ház még áll. Nem szeretném elveszíteni az előlegemet!" },
        { "DialogTutorial06_04_S", "Tudom, hogy nem nagyon szereted az erőszakot, de meg kell védened a termést, hogy túlélj ilyen... nyakatekert környezetben." },
        { "DialogTutorial06_05_F", "Ráadásul nem is igazán ölöd meg őket, kölyök. Ezeknek a jószágoknak a lelke meg van átkozva apád parancsára, és csak a legyőzésükkel térhetnek vissza az igazi testükbe."},
        { "DialogTutorial06_06_F", "Gondolj rá úgy, mint a kedvesség ütlegelésére!" },
        { "DialogTutorial06_07_S", "Ez azt jelenti, hogy minden egyes terménytípus más-más típusú lényt fog csalogatni." },
        { "DialogTutorial06_08_S", "És minél több zöldséget ültetsz, annál több ilyen fickóval kell megküzdened." },
        { "DialogTutorial06_09_FS", "Most pedig menjetek, és harapjatok bele a saját termesztésű zöldségekbe, vagy termesszétek tovább őket, amíg meg nem teszitek!\r\n- XOXO, Frank és Stein bácsik" },
        
        { "DialogTutorial07_01_V", "Ez nagyon finom volt! Van egy furcsa utóíze, de biztos vagyok benne, hogy ez nem baj." },
        { "DialogTutorial07_02_S", "Kedves Voltaire, örömmel halljuk, hogy eszed a zöldséget!" },
        { "DialogTutorial07_03_F", "Szép volt, fiam! Ha jobban belegondolok, valószínűleg kicsit furcsa íze van... talán még dohos is? Végül is ez egy temető." },
        { "DialogTutorial07_04_S", "Legalább tudjuk, hogy a talaj tele van tápanyaggal!" },
        { "DialogTutorial07_05_S", "Egyébként talán észrevetted, hogy a házban van egy varázslatos ruhásszekrény, egy billenő tetejű alkímiaasztal és egy értékes Reliquarium." },
        { "DialogTutorial07_06_S", "Biztos vagyok benne, hogy tudjátok, hogyan működnek a ruhásszekrények, de ez a szekrény... egy kicsivel több erővel bír, mint általában. Lehetővé teszi, hogy megváltoztasd a kinézetedet, de a képességeidet is elég egyedi módon módosíthatod vele." },
        { "DialogTutorial07_07_F", "Uuu, megvan az alkímia asztal! Ott fogod átalakítani az anyagokat új formákká, erős védekező magokat készíteni, vagy rothadó rágcsálnivalókat kóstolgatni!"},
        { "DialogTutorial07_08_S", "Ez utóbbi egyértelműen opcionális. Végül a Reliquariumban olyan misztikus csecsebecséket találsz, amelyek hatalmas lehetőségeket szabadíthatnak fel az utad minden területén." },
        { "DialogTutorial07_09_F", "Hé, ne feledkezz meg az üstjeimről sem! Egy csomó Feesh-bableves receptet kaptam, de a főzeteim nem voltak éppen ehetőek." },
        { "DialogTutorial07_10_S", "Igaz, viszont olyan savasak lettek, hogy jelenleg képesek lebontani bármit, amit beledobsz." },
        { "DialogTutorial07_11_S", "Ez azt jelenti, hogy megszabadulhatsz minden nem kívánt vagy felesleges magtól, amit esetleg magadnál hordasz..." },
        { "DialogTutorial07_12_S", "...cserébe azért az élményért, hogy Frank bácsikád hogyan tudta elrontani a levest." },
        { "DialogTutorial07_13_FS", "Gyerünk, és dobj valamit az üstökbe kölyök, ez elég szórakoztató!\r\n- XOXO, Frank és Stein bácsik" },
        
        // Tutorial 08 - Grove Keeper
        { "DialogTutorial08_01_V", "Szent szar... ennek levesnek kellett volna lennie?" },
        { "DialogTutorial08_02_S", "Kedves Voltaire, Frank bácsikád éppen azzal van elfoglalva, hogy megpróbálja kinyitni a fürdőszoba ajtót egy gemkapoccsal és egy rágógumival." },
        { "DialogTutorial08_03_S", "Eddig csak a rágógumit sikerült elrágnia, de majd tájékoztatlak a fejleményekről." },
        { "DialogTutorial08_04_S", "Talán észrevetted, hogy hiányzik valami, amivel aktiválhatod az ereklyetartozékokat az ereklyetáradban, vagy amivel feltöltheted az alkímiai receptjeidet." },
        { "DialogTutorial08_05_S", "Lélekköveknek hívjuk őket, mágikus kristályoknak, amelyek képesek az ember legkedvesebb reményeit és álmait az örökkévalóságba zárni." },
        { "DialogTutorial08_06_S", "Ezek a családotok ősi hatalmának forrásai, amelyek lehetővé teszik számukra, hogy ártatlan lények öröméből táplálkozzanak, hogy fenntartsák vámpírhalhatatlanságukat." },
        { "DialogTutorial08_07_S", "Ezeket a mágikus pecséteket fel lehet törni, de csak azok, akik... hajlamosak a sötét művészetekre." },
        { "DialogTutorial08_08_S", "Itt jössz te a képbe, haver. Ha egy kristály energiáját alkímiai receptekre és ősi ereklyékre költenéd, nem csak a jutalmukat aratnád le..." },
        { "DialogTutorial08_09_S", "hanem a lelkeket is visszaadná eredeti tulajdonosuknak. Bizonyos értelemben erősebbé válnál az együttérzés által." },
        { "DialogTutorial08_10_S", "Közben Frank bácsinak sikerült elveszítenie a rágógumit (látom, hogy a haja hátuljára ragadt), így a gémkapocs rágásához folyamodott." },
        { "DialogTutorial08_11_S", "Ez lehetőséget ad arra, hogy küldjek neked néhány Léleköveket anélkül, hogy észrevenné!" },
        { "DialogTutorial08_12_S", "Most menj előre, és próbáld meg feltörni a pecsétjeiket azzal, hogy az energiájukat arra költöd, amerre csak akarod.\r\n- XOXO, Stein bácsi" },
        
        // Tutorial 09 - Glowbug Forest
        { "DialogTutorial09_01_V", "Ez nagyszerű érzés volt! Remélem, azok a lelkek most már visszatalálnak a testükbe." },
        { "DialogTutorial09_02_S", "Kedves unokaöcsém, a varjak szerint máris erősebbnek tűnsz!" },
        { "DialogTutorial09_03_S", "Ami a nagybátyád előrehaladását illeti a fürdőszobaajtóval kapcsolatban, azt hiszem, hogy jelenleg a gemkapcson fuldoklik." },
        { "DialogTutorial09_04_S", "És ahogy a nagybátyád légcsövét elzáró gemkapocs, úgy a léleköveket is sokféleképpen lehet használni!" },
        { "DialogTutorial09_05_S", "Például a termésed köré lélekzárat varázsolni nagyszerű módja annak, hogy biztosítsd, hogy túlélik az éjszakát." },
        { "DialogTutorial09_06_S", "Aktiválhatod és feltöltheted a Lélekzárakat, ha a földjeid közepén lévő kristályokat elegendő Lélekkővel látod el energiával." },
        { "DialogTutorial09_07_S", "Közben Frank arca új lila árnyalatot ölt. Úgy tűnik, nem bánja, hogy ez a varjú az utolsó Léleköveit hordozza, úgyhogy miért nem próbáljátok meg azokat a gátakat?\r\n- XOXO, Stein bácsi" },
        
        { "DialogTutorial10_01_V", "Ó, Istenem, nagyon remélem, hogy Frank bácsi jól van." },
        { "DialogTutorial10_02_S", "Kedves unokaöcsém, attól tartok, nagyon rossz híreim vannak." },
        { "DialogTutorial10_03_S", "Sajnos Frank bácsikád jól van." },
        { "DialogTutorial10_04_S", "De ne aggódj, nem minden rossz! Miközben fuldoklott a gemkapcson, végül pánikba esett, és a fürdőszobai ajtónak csapta a fejét." },
        { "DialogTutorial10_05_S", "És bár ez egyáltalán nem oldotta ki, mégis nagyon szórakoztató volt nézni!" },
        { "DialogTutorial10_06_S", "Most egy kicsit zavart, de már ragaszkodik hozzá, hogy írjon valamit, úgyhogy biztos vagyok benne, hogy teljesen jól van." },
        { "DialogTutorial10_07_F", "dEaR VoLtInO, iT iS I, yOuR bRoThEr FrAnk. DoN'T tRuSt ThE fRoGs. WaTeR dOeS nOt CuRvE, iT LeVeLs!" },
        { "DialogTutorial10_08_S", "Látod, ez pont úgy hangzik, mint amit Frank bácsikád mondana. Semmi ok az aggodalomra!" },
        { "DialogTutorial10_09_S", "Jól van kölyök, mostanra már valószínűleg rájöttél, hogyan működik az alkímia, de fontos megemlíteni, hogy nem minden recept elkészítéséhez kell lélekkő." },
        { "DialogTutorial10_10_S", "Sőt, miért nem gyakorolsz néhány anyagátalakító receptet, amíg én átfuttatok pár voltot a bácsikád agyán? Biztos vagyok benne, hogy gyári visszaállításra van szüksége.\r\n- XOXO, Stein bácsi" },
        
        // Tutorial 11 - Siverbane Bay
        { "DialogTutorial11_01_V", "Bada-bing, bada-boom, ezek után asztalosnak kéne tanulnom!" },
        { "DialogTutorial11_02_F", "Kedves unokaöcsém, láttad a léleköveimet? Fejfájásra és üres zsebekre ébredtem, gyanítom, hogy az agyagtündér megint kirabolt!" },
        { "DialogTutorial11_03_S", "Ha nem tudnád, Frank bácsikád már sokkal jobban érzi magát..." },
        { "DialogTutorial11_04_F", "Ó, igen, erős, mint egy ökör, ahogy a papa szokta mondani!" },
        { "DialogTutorial11_05_S", "Emlékszem, azt mondta, hogy úgy nézel ki, mint egy ökör, szóval ez elég közel van." },
        { "DialogTutorial11_06_S", "De vissza az üzlethez! Ha sokat eszel ugyanabból az ételből, az előbb-utóbb kevésbé lesz tápláló, ezért sürgősen új földeket kell kiásnod, ha bővíteni akarod az étrendedet, kölyök." },
        { "DialogTutorial11_07_F", "Vagy mindig felfedezhetsz más táplálkozási lehetőségeket." },
        { "DialogTutorial11_08_S", "Elég ebből, Frank, már döntöttek a nyakharapásról, úgyhogy nem javasolhatod tovább..." },
        { "DialogTutorial11_09_F", "Nem, nem, nem, nem, nem azt! Úgy értettem, kincsvadászat! És bogyók szedésére! És C'thul etetése az ajándékaiért cserébe!" },
        { "DialogTutorial11_10_S", "C'thul, a tengerfenék ura? Kincsvadászat? Ezek... valójában remek ötletek! Biztos, hogy nincs agyrázkódásod?" },
        { "DialogTutorial11_11_F", "Ó, fogd be. Ezt még mindig az unokaöcsénknek írjuk?" },
        { "DialogTutorial11_12_FS", "Rendben, nos, küldünk neked utasításokat ezekről az új tevékenységekről, kérlek, köszönj szépen C'thulnak a nevünkben!\r\n-XOXO, Frank és Stein bácsik..." },

        { "DialogTutorial11_01p_V", "Bada-bing, bada-boom, ezek után asztalosnak kéne tanulnom!" },
        { "DialogTutorial11_02p_F", "Kedves unokaöcsém, láttad a lélekköveimet? Fejfájásra és üres zsebekre ébredtem, gyanítom, hogy az agyagtündér megint kirabolt!" },
        { "DialogTutorial11_03p_S", "Ha nem tudnád, Frank bácsikád már sokkal jobban érzi magát..." },
        { "DialogTutorial11_04p_F", "Ó, igen, erős, mint egy ökör, ahogy a papa szokta mondani!" },
        { "DialogTutorial11_05p_S", "Emlékszem, azt mondta, hogy úgy nézel ki, mint egy ökör, szóval ez elég közel van." },
        { "DialogTutorial11_06p_S", "De vissza az üzlethez! Ha sokat eszel ugyanabból az ételből, az előbb-utóbb kevésbé lesz tápláló, ezért sürgősen új földeket kell kiásnod, ha bővíteni akarod az étrendedet, kölyök." },
        { "DialogTutorial11_07p_F", "Vagy mindig felfedezhetsz más táplálkozási lehetőségeket." },
        { "DialogTutorial11_08p_S", "Elég ebből, Frank, már döntöttek a nyakharapásról, úgyhogy nem javasolhatod tovább..." },
        { "DialogTutorial11_09p_F", "Nem, nem, nem, nem, nem azt! Úgy értettem, kincsvadászat! És bogyók szedésére! És C'thul etetése az ajándékaiért cserébe!" },
        { "DialogTutorial11_10p_S", "Ezek... valójában remek ötletek! Biztos, hogy nincs agyrázkódásod?" },
        { "DialogTutorial11_11p_F", "Ó, fogd be. A varjak szerint már találkoztál C'thullal, szóval miért nem látogatod meg még egyszer, kölyök?" },
        { "DialogTutorial11_12p_FS", "És ne hagyjátok figyelmen kívül ezeket a többi tevékenységet sem, de ne feledjétek, hogy köszönjetek C'thulnak helyettünk!\r\n-XOXO, Frank és Stein bácsikák" },
        
        // Tutorial 12 - Siverbane Bay
        { "DialogTutorial12_01_V", "Azok nagyon viccesek voltak! Mit tartogat még Frank és Stein bácsi?" },
        { "DialogTutorial12_02_F", "Kedves Voltaire, nagy örömmel értesültünk, hogy C'thul úgy döntött, nem eszik meg téged." },
        { "DialogTutorial12_03_S", "Nagyszerűen csinálod ezt az egészet, pajtás, úgy tűnik, született tehetség vagy!" },
        { "DialogTutorial12_04_S", "Mostanra már valószínűleg tisztában vagy vele, hogy a vízcseppek összegyűjtése igencsak macerás lehet." },
        { "DialogTutorial12_05_S", "Elég nehéz a vizet összegyűjteni, amikor nem próbál elszaladni előled!" },
        { "DialogTutorial12_06_F", "Ó, ezt ismerem! Össze kell hajtanod azokat a díszes ingujjakat, és nekilátnod a Vízkút építésének." },
        { "DialogTutorial12_07_F", "Így minden nap friss vízhez juthatsz, sokkal kevesebb káromkodással!" },
        { "DialogTutorial12_08_S", "Pontosan. A Vízkutak természetesen minden reggel újratöltődnek, így remek cél, amit szem előtt tarthatsz, miközben más feladatokból származó anyagokat gyűjtesz." },
        { "DialogTutorial12_09_S", "A kincsek kiásása, a mezők megtisztítása, sőt még a C'thul etetése is hozhat olyan anyagokat, amelyekre szükséged lesz!" },
        { "DialogTutorial12_10_F", "És ne feledkezz meg a sima gyűjtögetésről sem, mindig van rá esély, hogy találsz valami hasznosat, amikor fákba és sziklákba botlasz." },
        { "DialogTutorial12_11_FS", "Gyerünk, építsd csak, kölyök! Gyerünk, gyerünk, gyerünk!\r\n-XOXO, Frank és Stein bácsikák" },
        
        { "DialogTutorial12_01p_V", "Ezek elég szórakoztatóak voltak! Mit tartogathat még Frank és Stein bácsi?" },
        { "DialogTutorial12_02p_F", "Kedves Voltaire, nagy örömünkre szolgált, hogy C'thul úgy döntött, nem eszik meg téged." },
        { "DialogTutorial12_03p_S", "Nagyszerűen csinálod ezt az egészet, pajtás, úgy tűnik, született tehetség vagy!" },
        { "DialogTutorial12_04p_S", "Mostanra már valószínűleg tisztában vagy vele, hogy a vízcseppek összegyűjtése igencsak macerás lehet." },
        { "DialogTutorial12_05p_S", "Elég nehéz a vizet összegyűjteni, amikor nem próbál elszaladni előled!" },
        { "DialogTutorial12_06p_F", "Ó, ezt ismerem! Össze kell hajtanod azokat a díszes ingujjakat, és nekilátnod a Vízkút építésének." },
        { "DialogTutorial12_07p_F", "Így minden nap friss vízhez juthatsz, sokkal kevesebb káromkodással!" },
        { "DialogTutorial12_08p_S", "Pontosan! A varjak azt mondják, hogy már építettél egyet magadnak, de ha több Kút van, az nagyszerű módja annak, hogy ne fogyj ki a vízből egyhamar." },
        { "DialogTutorial12_09p_S", "Emlékeztetőül: a kincsek kiásása, a mezők megtisztítása vagy akár C'thul etetése is hozhat neked anyagot, amire szükséged lesz!" },
        { "DialogTutorial12_10p_F", "És ne feledkezz meg a jó öreg gyűjtögetésről sem, mindig van esélyed valami hasznosat találni, amikor fákba és sziklákba botlasz." },
        { "DialogTutorial12_11p_FS", "Gyerünk, építsd csak, kölyök! Hopp-hopp!\r\n-XOXO, Frank és Stein bácsikák" },
        
        // Tutorial 13 - Hellfire Plains
        { "DialogTutorial13_01_V", "Na tessék, már most el tudom képzelni Frank bácsi szóvicceit. \"Most már minden JÓ és jó, kölyök!\"" },
        { "DialogTutorial13_02_F", "NOCSAK, NOCSAK, NOCSAK! Valaki egyértelműen örökölte az építőipari képességeimet!" },
        { "DialogTutorial13_03_S", "Senki sem vesztett végtagokat, szóval nyilvánvalóan nem." },
        { "DialogTutorial13_04_F", "Ez csak egyszer volt, EGYSZER! Ráadásul sokkal jobb nekünk a harmadik láb nélkül, sokkal kevesebb ilyen durva viccet hallunk manapság." },
        { "DialogTutorial13_05_S", "Ez igaz. Ettől függetlenül gratulálok az építkezésed befejezéséhez, fiam, a varjak szerint lenyűgözően néz ki." },
        { "DialogTutorial13_06_S", "Nos, ahogy a zöldségeknek idő kell a növekedéshez, úgy a kutaknak is idő kell a vízgyűjtéshez. Adj neki egy napot, és nézz vissza, amikor tudsz." },
        { "DialogTutorial13_07_F", "Biztos vagyok benne, hogy rendben lesz, végül is elég jól csinálja. Hehe!" },
        { "DialogTutorial13_08_F", "Nem, tényleg, jól csináltad kölyök! Hehehe!" },
        { "DialogTutorial13_09_FS", "Most már mennünk kell, fareWELL! Hehehehehehe!\r\n-XOXO, Frank és Stein bácsiék" },
        
        // Tutorial 14 - Hellfire Plains
        { "DialogTutorial14_01_V", "Frissen gyűjtött víz a kútból, megvan!" },
        { "DialogTutorial14_02_F", "Kedves unokaöcsém, először ott termesztetted a zöldségeket, ahol az embereket nyugalomba helyezték, most pedig egyenesen a földből gyűjtöd a temetői nedveket. A mi apánk büszke lenne rád!" },
        { "DialogTutorial14_03_S", "Ó igen, Victor papa volt a legjobb. Borzasztóan kreatív, amikor elnevezett minket, nyilvánvalóan részeg volt, amikor Franket alkotta, de egyébként zseniális." },
        { "DialogTutorial14_04_F", "Ez biztos családi vonás!" },
        { "DialogTutorial14_05_S", "Ha már a futásról és a családról beszélünk, talán fel kéne gyorsítanod a dolgokat, haver." },
        { "DialogTutorial14_06_S", "Most kaptuk a hírt a hollóktól a családod kastélyában. Azt mondják, hogy apád talán megidézi... a Grimlordokat." },
        { "DialogTutorial14_07_F", "Soha nem értettem, hogy miért ilyen zordok, olyan nagyszerű erejük van! Némelyikük SWOOSH, ca-chiiing, AWOOO! Mások meg csattognak-csattognak-csattognak, wah-wah, KER-BLAM! És aztán ott van az, amelyik..." },
        { "DialogTutorial14_08_F", "OoOh, PrEeTy CoLoRs! AnYwAyS, iF yOu LoOk ThEm In ThE eYeS aNd ThEy bLinK tWiCe, ThEy'Re A rEpTiLiAn!" },
        { "DialogTutorial14_09_S", "Bocsáss meg, unokaöcsém, de erőszakhoz kellett folyamodnom, hogy Franket kihozzam a sodromból. Kicsit fanatikus, ha a Grimlordokról van szó, de biztosíthatlak, hogy nincs miért rajongani." },
        { "DialogTutorial14_10_S", "És hé, nézzenek oda, a fürdőszobaajtó csak egy fejbeverésnyire volt attól, hogy kinyíljon, szóval a nagybátyád végül mégiscsak megoldotta ezt a problémát." },
        { "DialogTutorial14_11_S", "Ez most komoly, fiam. Ha valamelyik Grimlord megtalálja a tartózkodási helyedet, akkor lehet, hogy sietve kell menekülnöd, úgyhogy most már tényleg fel kellene raktároznod az élelmet." },
        { "DialogTutorial14_12_FS", "TeE-hEe! GoOd LuCk VoLtInO!\r\n-XOXO, Frank és Stein bácsik!" },
        
        // Tutorial First Boss - Castle Garden -> WhateverWoods
        { "DialogTutorialFirstBoss_01", "Hé, az a varjú egy apró kék kalapot visel? Biztos elsőbbségi posta." },
        { "DialogTutorialFirstBoss_02", "Kedves Voltaire, nem tudjuk elhinni, hogy épp most győzted le apád egyik Grimlordját. Súlyt emeltél, amíg a varjak nem figyeltek?" },
        { "DialogTutorialFirstBoss_03", "Ez tényleg lenyűgöző volt, de a Grimlordokat sosem lehet igazán elpusztítani, és most, hogy az egyik megtalált téged, a többi hamarosan követni fog." },
        { "DialogTutorialFirstBoss_04", "Le kell lépned, kölyök!" },
        { "DialogTutorialFirstBoss_05", "Utálok egyetérteni Frank bácsikád ékesszólásával, de igaza van." },
        { "DialogTutorialFirstBoss_05_NewLine", "Ha itt maradsz, az csak még veszélyesebb lesz, és jó időbe telik, mire újra esélyed lesz elhagyni ezt a helyet."  },
        { "DialogTutorialFirstBoss_06", "Most rögtön elővarázsolhatunk egy átjárót, amíg azok a lelkek, akiket az imént szabadítottál ki, még mindig a te helyedet erősítik..." },
        { "DialogTutorialFirstBoss_06_NewLine", "De egy csomó lélekkőpecsétet kell feltörnöd, hogy átjuss rajta." },
        { "DialogTutorialFirstBoss_07", "A lélekövek, amiket a Grimlord legyőzésével szereztél, több mint elegendőek lesznek, csak ne várj túl sokáig, mielőtt beugrasz a portálba!" },
        { "DialogTutorialFirstBoss_08", "Ma napnyugtáig nyitva tudjuk tartani, de ha úgy döntesz, hogy maradsz, akkor egy ideig magadra maradsz. Válasszatok körültekintően!" },
        { "DialogTutorialFirstBoss_09", "De ne aggódjatok! A varjúink biztosan megtalálnak, bárhová is mész. Valószínűleg!" },
        { "DialogTutorialFirstBoss_10", "A portálnak már fent kell lennie, mire ezt olvasod, szóval itt az ideje, hogy válassz, kölyök!\r\n-XOXO, Frank és Stein bácsiék" },
        
        // Tutorial Second Boss - Graveyard -> We meet C1 or HunterGround
        { "DialogTutorialAfterBosses_01", "Még egy harap az alkonyatba!" },
        { "DialogTutorialAfterBosses_02", "Szép munka, kölyök! Ismered a dörgést, itt az ideje, hogy újra dönts. Egy varázslatos portál mindjárt jön!\r\n-XOXO, Frank és Stein bácsikák" },
        
        // After the Castle boss rush
        { "DialogAfterDracula_01", "I... Megcsináltam. Apa mindig is nem volt hajlandó beszélni, de a hatalom egy olyan nyelv, amit megért. Tudom, hogy vissza fog jönni, de ezúttal tisztelnie kell engem." },
        { "DialogAfterDracula_02", "Jól vagy, kölyök? Nem hittünk a varjaknak, amikor azt mondták, hogy tényleg legyőzted a nagyfiút!" },
        { "DialogAfterDracula_03", "Csak így tovább, Voltaire! Mindig is tudtam, hogy te leszel a kedvenc unokaöcsém!" },
        { "DialogAfterDracula_04", "De ő az egyetlen... Á, csessze meg! Ünnepeljük meg!" },
        { "DialogAfterDracula_05", "Ó... Máris ünnepelünk? Huh." },
        { "DialogAfterDracula_06", "Hogy érted ezt? Miért ne ünnepelnénk, vége van, nem?" },
        { "DialogAfterDracula_07", "Humm... persze, hogy vége! Biztos vagyok benne, hogy nincs miért aggódni, egy cseppet sem!" },
        { "DialogAfterDracula_08", "Frank? Miért fütyülsz? Te sosem fütyülsz, Frank. FRANK, KI VELE!" },
        { "DialogAfterDracula_09", "Jól van, jól van! Jézusom, mit kell manapság egy fickónak tennie, hogy profi fütyülést kezdjen el anélkül, hogy más gyanút keltene, a mindenit!" },
        { "DialogAfterDracula_10", "Szóval lehet, hogy véletlenül elküldtem az egyik varjút a matriarchának néhány... alternatív névjavaslattal és egy képpel, amin egy sírt ásunk." },
        { "DialogAfterDracula_11", "TE KÜLDTÉL A MATRIARCHÁNAK EGY ÁSATÁSI KÉPET?" },
        { "DialogAfterDracula_12", "AZT HITTEM, EZ MAJD ELRIASZTJA ATTÓL, HOGY BELEKEVEREDJEN! HONNAN TUDHATTAM VOLNA, HOGY EHELYETT AZT ÍGÉRI, HOGY ÖRÖK TŰZBE ZÁRJA A LELKÜNKET, ÉS VOLTAIRE-T A FÜLÉNÉL FOGVA HAZARÁNGATJA?" },
        { "DialogAfterDracula_13", "Ó, ez nagyszerű, most már a matriarcha miatt is aggódnunk kell!" },
        { "DialogAfterDracula_18", "Összepakolunk, kölyök, és azt javaslom, te is tedd ugyanezt. Úgy tűnik, hogy az utazásunknak még nincs vége. Előre!" },
        
        // Tutorial 19 - Green Grove
        { "DialogArriveGreenGrove_01", "Ez a hely remekül néz ki! Egy magányos erdei faházban soha semmi rossz nem történik." },
        { "DialogArriveGreenGrove_02", "Kedves Voltaire, a varjak azt mondják, hogy épségben megérkeztél a Zöld ligetbe, szép munka." },
        { "DialogArriveGreenGrove_03", "Micsoda Grooovy választás! Heheh. Nem a kedvencem, bevallom, minden olyan... élő odakint. Fúj." },
        { "DialogArriveGreenGrove_04", "A friss levegő és a termékeny talaj megkönnyíti a boldogulásodat, de tartsd nyitva a szemed, kölyök." },
        { "DialogArriveGreenGrove_05", "Úgy hallottam, hatalmas vadállatok ólálkodnak, sőt, még néhány ősi, élő fa is élve fel tudna falni téged! Jól hangzik, nem?" },
        { "DialogArriveGreenGrove_06", "Maradj éber!\r\n-XOXO, Frank és Stein bácsikák" },
        
        // Tutorial 20 - Glowbug Forest
        { "DialogArriveGlowbugForest_01", "Ez... Egy túlméretezett gombából lett ház? Frank és Stein bácsi milyen ravasz!" },
        { "DialogArriveGlowbugForest_02", "TARTSD TÁVOL AZ AGYARAD A GOMBÁTÓL!" },
        { "DialogArriveGlowbugForest_03", "...TÉNYLEG ÍGY AKAROD KEZDENI EZT A LEVELET?" },
        { "DialogArriveGlowbugForest_04", "Ó, persze, bocsánat. Kedves unokaöcsém, NE egye meg a gombaházat! Tudom, hogy nagyon finomnak és bolyhosnak tűnik, és senki sem venné észre, ha csak egy ici-pici picit harapnál belőle..." },
        { "DialogArriveGlowbugForest_05", "Úgy érzem, hogy e tanács mögött egy nagyon is valós történet van." },
        { "DialogArriveGlowbugForest_06", "Naaah, fogalmam sincs, miről beszélsz! Én csak egy nagyon kreatív fél vagyok, papa mindig azt mondta, hogy a kreatív írásban van jövőm." },
        { "DialogArriveGlowbugForest_07", "Mindegy, komolyan, maradj távol a gombától, kölyök, még mindig vannak hólyagjaim abból az időből, amikor... Úgy értem, lennének, ha... gah, csak ne csináld, oké?" },
        { "DialogArriveGlowbugForest_08", "Most pedig vegyétek birtokba a környezeteteket és élvezzétek az új házat!\r\n-XOXO, Frank bácsi és Stein bácsi" },
        
        // Tutorial 21 - Southern Barrens
        { "DialogArriveSouthernBarrens_01", "Még jó, hogy használom azt a 300-as fényvédő faktorú naptejet!" },
        { "DialogArriveSouthernBarrens_02", "Kedves unokaöcsém, mi a fenét gondoltál? Hallottad már a történetet a vámpírról a sivatagban? Nem? AZÉRT, MERT NINCS IS ILYEN!" },
        { "DialogArriveSouthernBarrens_03", "Ó, nyugi, nem lesz semmi bajuk! A vámpírfajok fő oka, hogy nem gyakran merészkednek ilyen helyekre, az, hogy mennyire kényesek tudnak lenni arra, hogy homok kerüljön a köpenyük alá." },
        { "DialogArriveSouthernBarrens_04", "Homokos köpeny ide vagy oda, ezeken a kopár vidékeken is megtalálsz mindent, ami a túléléshez szükséges, kedves unokaöcsém." },
        { "DialogArriveSouthernBarrens_05", "Szóval fel a fejjel, munkára, és igyatok sok folyadékot.\r\nU.i. - Ne is törődjetek a folyadékkal, a zöldségek is megteszik!\r\n-XOXO, Frank és Stein bácsikák" },
        
        // Tutorial 22 - Hunting Grounds
        { "DialogArriveHuntingGrounds_01", "Milyen szép hely, annyi apró állat van errefelé!" },
        { "DialogArriveHuntingGrounds_02", "NE HAGYD, HOGY MEGHARAPJÁK A BOKÁDAT!" },
        { "DialogArriveHuntingGrounds_03", "...TÉNYLEG NEM KEZDHETSZ CSAK ÚGY LEVELEKET ÍRNI, FRANK." },
        { "DialogArriveHuntingGrounds_04", "Nincs vesztegetni való időnk! Súlyos hibát követett el, Voltaire, bárhol lehetnek!" },
        { "DialogArriveHuntingGrounds_05", "Várjunk csak, kiről beszélünk?" },
        { "DialogArriveHuntingGrounds_06", "Több ezerről... Heves fogak... Éles karmok... Szörnyen hosszú farkak..." },
        { "DialogArriveHuntingGrounds_07", "...Azokról az aranyos kis mezei egerekről beszélsz, amelyek ezeken a mezőkön élnek?" },
        { "DialogArriveHuntingGrounds_08", "DE LEHET, HOGY AZOK IS LEHETNEK... WEREMICE!" },
        { "DialogArriveHuntingGrounds_09", "NEM LÉTEZNEK OLYANOK, MINT A WEREMOUSE. VISZONT A WEREHOGOK..." },
        { "DialogArriveHuntingGrounds_10", "Várj, a vérkutyák léteznek? Az sokkal rosszabb!" },
        { "DialogArriveHuntingGrounds_11", "Csak a lábadat tartsd a földön. Sok szerencsét, kölyök!\r\n-XOXO, Frank és Stein bácsikák" },
        
        // Tutorial 23 - Siverbane Bay
        { "DialogArriveSiverbaneBay_01", "Ezek hullámok, amiket hallok? Igen, szeretek hosszan úszni a parton!" },
        { "DialogArriveSiverbaneBay_02", "Kedves unokaöcsém, a házban megtalálod a felfújható karszalagomat. Sajnos csak egy van, mivel Stein bácsikád valóban tud úszni, de nem hajlandó megtanítani engem." },
        { "DialogArriveSiverbaneBay_03", "Á, a tengerparti ház. A papa mindig oda vitt minket a horgászkirándulásainkon!" },
        { "DialogArriveSiverbaneBay_04", "Akkor ettem azt a finom levest, amitől a tengeri élőlények a barátaim akartak lenni?" },
        { "DialogArriveSiverbaneBay_05", "Az volt a halcsali, amit megettél, és biztosan meg akartak enni, de igen, akkor találkoztunk először C'thullal is." },
        { "DialogArriveSiverbaneBay_06", "Csak vigyázz a sirályokkal, kölyök, mindenhova kakilnak.\r\n-XOXO, Frank és Stein bácsiék" },
        
        // Tutorial 25 - Snowscale Tundra
        { "DialogArriveSnowscaleTundra_01", "Brrr, de hideg van itt! Vajon Frank bácsi vett valaha is egy olyan agyarmelegítőt a reklámokból?" },
        { "DialogArriveSnowscaleTundra_02", "Kedves unokaöcsém, nekem pont ez a havas időre való!" },
        { "DialogArriveSnowscaleTundra_03", "Na tessék, ez jó lesz." },
        { "DialogArriveSnowscaleTundra_04", "KÉZ NÉLKÜLI KESZTYŰ! A kesztyűk meghittsége és a praktikussága, hogy nem kell viselni őket!" },
        { "DialogArriveSnowscaleTundra_05", "Ugyanolyan haszontalan, de biztos azt akartad írni, hogy ujjatlan kesztyű, ugye?" },
        { "DialogArriveSnowscaleTundra_06", "Nem, ezek teljesen kéz nélküliek! Az infomercial nagyon meggyőző volt, és a következő 10 megrendelésre hatalmas, korlátozott kedvezményt adtak, így 20 darabot vettem belőlük!" },
        { "DialogArriveSnowscaleTundra_07", "Szóval hadd tisztázzam ezt. Ezek kesztyűk. De nincsenek ujjaik. És nincs tenyér. Szóval csak egy csuklójuk van? Vettél csuklós karkötőt egy teljes kesztyű áráért?" },
        { "DialogArriveSnowscaleTundra_08", "I... Mindjárt jövök, egy dühös telefonhívásom van." },
        { "DialogArriveSnowscaleTundra_09", "Sajnálom, ha felcsillantottuk a reményeidet, de úgy tűnik, egyedül kell megküzdened a hideggel.\r\nMaradj melegen, kölyök!\r\n-XOXO, Frank és Stein bácsikák" },
        
        // Tutorial 26 - Castle Garden
        { "DialogArriveCastleGarden_01", "Otthon, édes otthon... Azt hiszem." },
        { "DialogArriveCastleGarden_02", "Tessék, kölyök. A vonal vége." },
        { "DialogArriveCastleGarden_03", "Öröm volt látni, hogy ennyit nőttél, mind erőben, mind a többi lélek iránti együttérzésben." },
        { "DialogArriveCastleGarden_04", "És nézni, ahogy szétrúgod a segged, az is nagyon jó móka volt, heheh!" },
        { "DialogArriveCastleGarden_05", "És még egyszer szétrúgja a segged, még egyszer. Gyerünk Voltaire, itt az ideje táncolni." },
        { "DialogArriveCastleGarden_06", "Táncolni? A fenébe, azt hittem, hogy verekedni fognak, egész idő alatt rosszul olvastam a szobát." },
        { "DialogArriveCastleGarden_07", "Megkaptad ezt, kölyök, most már gazdálkodj!\r\n-XOXO, Frank és Stein bácsikák" },
        
        // Tutorial 27 - Hellfire Plains
        { "DialogArriveHellfirePlains_01", "Hű, apa nem viccelt, amikor megemlítette, hogy anya honnan jött. Ez a hely veszélyesnek tűnik!" },
        { "DialogArriveHellfirePlains_02", "Kedves unokaöcsém, mindazok után, amin keresztülmentél, reméljük, hogy legalább a ház központi fűtését élvezheted." },
        { "DialogArriveHellfirePlains_03", "Csak arra figyelj, hogy egy kicsit magasabban lebegj, mert, tudod... a padló láva heheh." },
        { "DialogArriveHellfirePlains_04", "Másodszorra sikerül, kölyök, itt az ideje, hogy befejezd az utadat." },
        { "DialogArriveHellfirePlains_05", "Találkozunk a túloldalon, talán hamarabb, mint gondolnád!\r\n-XOXO, Frank és Stein bácsiék" },
        
        // Tutorial 28 - WhateverWoods
        { "DialogDefeatGroveKeeper_01", "Örülök, hogy vége van!" },
        { "DialogDefeatGroveKeeper_02", "Kedves unokaöcsém, jobb, ha nem növesztesz gyökeret odakint, mert itt az ideje, hogy újra menj!" },
        { "DialogDefeatGroveKeeper_03", "Továbbra is meglepsz minket, kölyök, a ligetőr az egyik legrégebbi Grimlord volt apád parancsnoksága alatt, és az egyik legveszélyesebb is." },
        { "DialogDefeatGroveKeeper_04", "Bár nem igazán hibáztathatod, apád akarata ellen menni fából vaskarika lett volna." },
        { "DialogDefeatGroveKeeper_05", "Hehehehehehehehe!" },
        { "DialogDefeatGroveKeeper_06", "Most pedig csinálj úgy, mint egy fa, és menj el!\r\n-XOXO, Frank és Stein bácsiék" },
        
        // Tutorial 29 - C4
        { "DialogDefeatBugbug_01", "Ez volt a legnagyobb bogár, amit valaha láttam!" },
        { "DialogDefeatBugbug_02", "Mi a baj, kölyök, valami bosszantott?" },
        { "DialogDefeatBugbug_03", "A varjak azt mondják, hogy bámulatosan helytálltál Bogár és a bogárkák hordái ellen, dicséret, kölyök!" },
        { "DialogDefeatBugbug_04", "Most már ideje elszökni az erdőből, mielőtt még több Grimlord talál rád!\r\n-XOXO, Frank bácsi és Stein bácsi" },
        
        // Tutorial 30 - C2
        { "DialogDefeatSandrhino_01", "Ennyi homok nekem elég!" },
        { "DialogDefeatSandrhino_02", "Kedves Voltaire, úgy tűnik, hogy jól csinálod odakint!" },
        { "DialogDefeatSandrhino_03", "Hú, ez eléggé el volt húzva. Örülök, hogy jól vagy, Voltaire, de tényleg sietned kellene, hogy belépj a következő portálon, mielőtt a helyzet tovább változik." },
        { "DialogDefeatSandrhino_04", "Hé, ne siettessétek, talán találkozhatna odakint egy aranyos homokbanyával!" },
        { "DialogDefeatSandrhino_05", "Visszaszívom, ez már túlzás volt." },
        { "DialogDefeatSandrhino_06", "Csak így tovább kölyök, nagyszerűen csinálod! Találkozunk a kapu túloldalán.\r\n-XOXO, Frank és Stein bácsikák" },
        
        // Tutorial 31 - Huntling Grounds
        { "DialogDefeatHogRider_01", "Azt hiszem, a Werehogok mégiscsak léteznek! Aranyosak, de halálosak." },
        { "DialogDefeatHogRider_02", "Kedves Voltaire, ez csodálatos volt, de remélem, nem hagyta, hogy megharapja valamelyik werehog." },
        { "DialogDefeatHogRider_03", "Gyerünk, én jövök, ne ragadd el a ceruzát!" },
        { "DialogDefeatHogRider_04", "Mi van? Te kérted, hogy én kezdjem, és... Ó, az isten szerelmére, értem én." },
        { "DialogDefeatHogRider_05", "Heheh. És igen, kölyök, ha elkezdesz szőrösödni a mellkasodon, akkor vagy vérfarkassá válsz, vagy felnőtté, mindkettő ijesztő végkifejlet!" },
        { "DialogDefeatHogRider_06", "Egy új portál állt fel és készen áll a lovaglásra, pattanj fel!\r\n-XOXO, Frank és Stein bácsiék" },
        
        // Tutorial 32 - C5
        { "DialogDefeatElCapitan_01", "Hú, ez kísérteties volt!" },
        { "DialogDefeatElCapitan_02", "Kedves unokaöcsém, szép munka volt El Capitánnal! A szellemekkel sosem könnyű megbirkózni, de te ezt remekül kezelted." },
        { "DialogDefeatElCapitan_03", "Ez az! Tényleg visszarepítetted azt a szellemet oda, ahonnan jött. Voltaire, a szellemidéző!" },
        { "DialogDefeatElCapitan_04", "Tudod mit, a névben van potenciál." },
        { "DialogDefeatElCapitan_05", "Szerintem a kalózok nagyon királyak, a szellemek szuperek, de a kalóz szellemek? Durvák és nem lehet őket megütni, az abszolút legrosszabb kombináció." },
        { "DialogDefeatElCapitan_06", "Surf's up kölyök, arrrr készen állsz a vitorlázásra?\r\n-XOXO, Frank bácsi és Stein bácsi..." },
        
        // Tutorial 33 - C6
        { "DialogDefeatYeetus_01", "Ez volt életem legkeményebb hógolyócsatája!" },
        { "DialogDefeatYeetus_02", "Kedves Voltaire, biztosan fázol, de megmelengeti a közös szívünket, hogy látjuk, milyen hatalmasra nőttél." },
        { "DialogDefeatYeetus_03", "És én még azt hittem, hogy az exemnek hideg a szíve, ejh!" },
        { "DialogDefeatYeetus_04", "Az egyetlen \"ex\" Frank bácsikádnak csak az IQ teszt eredménye volt." },
        { "DialogDefeatYeetus_05", "Ez túl durva volt, Stein! Nekem is megvannak a saját gondolataim és érzéseim!" },
        { "DialogDefeatYeetus_06", "Főleg érzéseim, azt hiszem." },
        { "DialogDefeatYeetus_07", "Nem baj, itt az ideje, hogy kicsússzon innen kölyök!\r\n-XOXO, Frank és Stein bácsiék" },

        // Quests related
        { "DialogRandomQuest_01", "Remekül csinálod kölyök! Itt egy új kihívás számodra. \r\n- XOXO, Frank és Stein bácsik" },
        { "DialogRandomQuest_02", "Kedves Voltaire, elég rostot eszel? Ja, persze, nem érdekes. Vadonatúj feladatok jönnek feléd! \r\n- XOXO, Frank és Stein bácsik" },
        { "DialogRandomQuest_03", "Most vettük észre, hogy elfelejtettük feltölteni a házat SPF 300-as naptejjel, mostanra már biztosan eléggé lebarnultál. A vámpírok is barnulnak, igaz? Mindegy, itt egy új küldetés nektek! \r\n- XOXO, Frank és Stein bácsi" },
        { "DialogRandomQuest_04", "Hé kölyök, ha véletlenül rábukkansz egy könyvre, aminek a címe. \"Fifty Shades of Hay\" a ház körül, kérlek, ne olvasd el. Nem a mezőgazdaságról szól. De hé, a következő feladatok igen! \r\n- XOXO, Frank és Stein bácsi" },
        { "DialogRandomQuest_05", "Kedves Voltaire, a következő utasítások talán egy kis kihívást jelentenek, de úgy tűnik, mindent kézben tartasz. Sok sikert! \r\n- XOXO, Frank és Stein bácsik" },
        { "DialogRandomQuest_06", "Egy újabb harapás az alkonyatba! Várj, szürkület? ...Pézsma? ...Rozsda? Nem hangzik jól, de ez egy emberi mondás, így azt hiszem, van értelme. Az alábbi feladatlista egy kicsit régi, bocs a porért! \r\n- XOXO, Frank és Stein bácsik" },
        { "DialogRandomQuest_07", "Kedves Voltaire, ahogy a menő ghoulok mondják mostanában, hogy lóg? Tudjuk, kicsit morbid, de úgy tűnik, idén tényleg visszatérnek az akasztások. Akárhogy is, itt egy új lista! \r\n- XOXO, Frank és Stein bácsik" },
        { "DialogRandomQuest_08", "Kopp-kopp. Ki van ott, kérdezed? Egy csirke. Ki az a csirke, kérdezed? Egy csirke, aki átmegy az úton! Hahahahah, tényleg kezdünk belejönni ebbe a humoros dologba. Rendben, most próbáljátok meg követni ezeket az utasításokat! \r\n- XOXO, Frank és Stein bácsi" },
        { "DialogRandomQuest_09", "Ez az egész gazdálkodás nagyon jól áll neked, kölyök! Lássuk, hogy meg tudod-e oldani ezeket az új feladatokat. \r\n- XOXO, Frank és Stein bácsi" },
        { "DialogRandomQuest_10", "Ez a sok varázslatos munka és lebegés biztosan formában tart, kölyök! Itt egy új kihívás számodra. \r\n- XOXO, Frank és Stein bácsi" },
        { "DialogRandomQuest_11", "Hallottál már az átokról, ami egy gyereket gombává változtatott? Régen nagyon unalmas volt, de most már gomba. Ja, persze, még több feladat jön felétek! \r\n- XOXO, Frank és Stein bácsi" },
        { "DialogRandomQuest_12", "A varjak azt mondják, hogy jól néz ki a termésetek! Az egyikük az ízükre is megjegyzést tett, szóval lehet, hogy egy-két zöldség hiányzik nektek. Itt vannak az új feladatok, hogy ezt pótoljuk! \r\n- XOXO, Frank és Stein bácsik" },
        
        // Quest rewards related
        { "DialogReward_01", "Még egy lement, már tényleg kezdesz belejönni!\r\n- XOXO, Frank és Stein bácsik" },
        { "DialogReward_02", "Tökéletes teljes-o! Ez spanyolul azt jelenti. \"Szép munka, hogy befejezted a küldetéseket.\".\r\n- XOXO, Frank és Stein bácsi" },
        { "DialogReward_03", "Szép munka, kölyök.\r\n- XOXO, Frank és Stein bácsi" },
        { "DialogReward_04", "Szép munka kölyök, igazán lenyűgöző.\r\n- XOXO, Frank és Stein bácsik" },
        { "DialogReward_05", "Attaboy, ez könnyen ment!\r\n- XOXO, Frank és Stein bácsik" },
        { "DialogReward_06", "Máris kész vagy? Lassabban, kölyök, csak ilyen gyorsan tudunk írni!\r\n- XOXO, Frank és Stein bácsik" },
        { "DialogReward_07", "Biztos szereted a jól elkészített zöldségeket! Szép munka, kölyök.\r\n- XOXO, Frank és Stein bácsi" },
        { "DialogReward_08", "Ha gyorsabban végeztél volna a feladattal, még gyorshajtásért is megbüntetnének!\r\n- XOXO, Frank és Stein bácsik" },
        { "DialogReward_09", "Lebegj, mint a vámpír, és csípj, mint a borsó! Persze, mint egy ádáz, fűszeres borsó. Feladat teljesítve!\r\n- XOXO, Frank és Stein bácsi" },
        
        { "DialogRewardReceived_01", "Megkaptad [X] [REWARD]"},
        // Change Biome
        { "DialogChangeBiome_01", "Kedves Voltaire, ez a hely már nem biztonságos. Segítünk átköltözni egy új helyre, de válassz bölcsen." },

        // Start Boss Rush
        { "DialogStartBossRush_01", "Kedves Voltaire, a fiú, aki élt... jött meghalni." },
        
        // Events
        // DefaultDeliver
        { "DialogEvent_Deliver_Default_Intro01", "Hihih, üdvözletem fiatal csemete! Kicsit sápadtnak tűnsz, jól vagy?" },
        { "DialogEvent_Deliver_Default_Intro02", "Tudok valamit, ami felvidít, de előbb segítenél egy szegény boszorkánynak? Ezek a vén csontok már nem olyanok, mint régen." },
        { "DialogEvent_Deliver_Default_Intro03", "Hiányzik. [X] [EVENTITEM] hogy befejezzem az egyik... ööö... levesemet. Lennél olyan kedves és hoznál nekem?" },
        { "DialogEvent_Deliver_Default_DeliverNothing", "Ó, kedvesem, elfelejtetted a [X] [EVENTITEM] Kérdeztem? Úgy tűnik, nincs nálad... Én tudnám, hihih!" },
        { "DialogEvent_Deliver_Default_DeliverProgress", "Jó, jó, ez jó lesz! Csak hiányzik [MISSINGX] [EVENTITEM] most, és akkor talán... megjutalmazlak téged, hihih!" },
        { "DialogEvent_Deliver_Default_Success01", "Hihih, ezek tökéletesek! Milyen nagylelkű vagy, kedvesem." },
        { "DialogEvent_Deliver_Default_Success02", "Tessék, fogd ezeket. Többé már nem lesz rájuk szükségem, hihih!" },
        // DefaultFindPet
        { "DialogEvent_FindPet_Default_Intro01", "Ohhh, jaj nekem! Milyen szomorú a helyzet, milyen zaklatott egy boszorkány... milyen igazságtalan az egész!" },
        { "DialogEvent_FindPet_Default_Intro02", "Szép, szép délelőtt volt a bájitalfőzés és a rituálék elvégzése... amíg a katasztrófa be nem következett." },
        { "DialogEvent_FindPet_Default_Intro03", "Társam, mindenekelőtt... Mister Wiggles eltűnt! Segítene egy kedves lélek ennek a szép leánynak?" },
        { "DialogEvent_FindPet_Default_Intro04", "Talán... amikor egy megfelelő lyukat talált a földben, az én Wigglesem el akarta rejteni magát? Kérem, kedves lélek, visszaszerezné négylábú barátomat?" },
        { "DialogEvent_FindPet_Default_DeliverNothing", "Szegény Wigglesem, hová lettél? Átkutattad már ezt az átkozott földet? Ne feledd, hogy apró lyukakat kell keresni a földben!" },
        { "DialogEvent_FindPet_Default_Success", "Mr. Wiggles, az én dagadt bizalmasom! Milyen örömteli alkalom, milyen sikeres vállalkozás! Jöjj közelebb, kedves lélek, és sütkérezz a hálás bőségben!" },
        
        // Events - Merchant
        { "DialogEvent_Merchat_Default_Intro01", "Gyűljetek körém, gyűljetek körém! És ki lehetsz te? Ennyi elég magadról, most hallgasd meg a mesét Ylga egykapuci seprűboltjáról!" },
        { "DialogEvent_Merchat_Default_Intro02", "Hóbortos áruk forgalmazója, varázslatos csecsebecsék gyűjtője, a... nos, főleg a szép francia szavak ismerője, mint a connoisseur!" },
        { "DialogEvent_Merchat_Default_Intro03", "Ne szégyenlősködj, nézz szét a készletemben - valami talán megtetszik!" },
        { "DialogEvent_Merchat_Default_EmptyShop", "Ó, úgy tűnik, hogy a zsebed mélyebb, mint a készletem! Köszönöm az üzletet, fiatal herceg." },
        
        // Events - Pacifist
        // Intro
        { "DialogEvent_Pacifist_Start01", "Woah, a nagybácsiknak igazuk volt ezzel a hellyel kapcsolatban, nézd azt a sok üres földet, ami csak arra vár, hogy bevetésre kerüljön!" },
        { "DialogEvent_Pacifist_Start02", "Kedves unokaöcsém, biztos vagyok benne, hogy alig várod, hogy elkezdhesd a földművelést, de ne feledd, hogy időnként megállj és szagold a virágokat!" },
        { "DialogEvent_Pacifist_Start03", "Ha már a szaglásnál tartunk, valószínűleg meg kell majd küzdened azzal a büdös öreg szilvával, Viktor úrral." },
        { "DialogEvent_Pacifist_Start04", "Nem így kell megszólítani a földesurat, bár ő is fenntart egy... különös pézsmát." },
        { "DialogEvent_Pacifist_Start05", "Az a különös, hogy egy ilyen kis ember hogyan tud ennyire idegesíteni." },
        { "DialogEvent_Pacifist_Start06", "Nos, úgy döntöttél, hogy az összes megtakarításodat kriptopénzre költöd, ahelyett, hogy befizetted volna a tartozásodat." },
        { "DialogEvent_Pacifist_Start07", "Ez nem igazságos, honnan tudhattam volna, hogy a kripták piaca haldoklik?" },
        { "DialogEvent_Pacifist_Start08", "Akárhogy is van, Viktor úr nem fog elmenni, amíg nem fizet, és az unokaöcsénknek meg kell egyeznie, mielőtt kilakoltatással néz szembe." },
        { "DialogEvent_Pacifist_Start09", "De ne aggódj, kölyök, gyanítom, hogy ki tudod gazdálkodni magad ebből a helyzetből, és talán Viktor úr jó oldalára kerülhetsz... ha van neki." },
        { "DialogEvent_Pacifist_Start10", "Most menj és beszélgess az emberrel, nem harap! Heheh. - XOXO, Frank és Stein bácsi" },
        { "DialogEvent_Pacifist_Enum1Items", "[X1] [EVENTITEM1]" },
        { "DialogEvent_Pacifist_Enum2Items", "[X1] [EVENTITEM1] ÉS [X2] [EVENTITEM2]" },
        { "DialogEvent_Pacifist_Enum3Items", "[X1] [EVENTITEM1], [X2] [EVENTITEM2] és  és [X3] [EVENTITEM3]" },
        // First individual
        { "DialogEvent_Pacifist_FirstIntro01", "Szia, lebegő emberke!" },
        { "DialogEvent_Pacifist_FirstIntro02", "Lebegő hum... A mai gyerekeknek nincs... A videojátékok miatt... Hangos zene... Nincs modor..." },
        { "DialogEvent_Pacifist_FirstIntro03", "De persze, a te... durvaságodból ítélve, feltételezem, hogy rokona vagy azoknak a szinkronizált sarlatánoknak." },
        { "DialogEvent_Pacifist_FirstIntro04", "Az alku, amit Frankkel kötöttem, nagyon egyszerű volt. Ő fizeti a lakbért, én pedig nem rúgom szét a seggét. Lehet, hogy a lábaim rövidek, de egy életre elegendő seggberúgást hordoznak, kölyök." },
        { "DialogEvent_Pacifist_FirstIntro05", "Tudod, a hélium ára emelkedik, nekem meg etetnem kell a számat. Az én számat, hogy pontos legyek, de nem ez a lényeg." },
        { "DialogEvent_Pacifist_FirstIntro06", "Hajlandó vagyok felajánlani neked ugyanezt az üzletet, bár ezúttal a bérleti díjat finom, frissen termesztett, helyi zöldségek formájában szeretném beszedni." },
        { "DialogEvent_Pacifist_FirstIntro07", "A fenébe is, még meg is édesítem az ajánlatot! Minden alkalommal, amikor úgy döntesz, hogy bérleti díjat fizetsz, megidézek egy portált, amely egy másik gyönyörű birtokomra vezet." },
        { "DialogEvent_Pacifist_FirstIntro08", "És ne kérdezzétek, hogyan csinálom ezt, mondjuk úgy, hogy a rövid lábam miatt elég sok partitrükköt megtanultam életem során, heh." },
        { "DialogEvent_Pacifist_FirstIntro09", "Rendben, akkor szívesen elfogadom... [X1] [EVENTITEM1], [X2] [EVENTITEM2] és [X3] [EVENTITEM3] a héten bérbe adom. Láss hozzá, fiatalember!" },
        // Intro dialog
        { "DialogEvent_Pacifist_Intro01", "TRESSPASSER, NEVEZD MEG MAGAD! Ó, még mindig a gyerek a hülye jelmezben, az én hibám." },
        { "DialogEvent_Pacifist_Intro02", "Rendben, akkor elfogadom, hogy az a lány, akinek a nevén van. [X1] [EVENTITEM1], [X2] [EVENTITEM2] és [X3] [EVENTITEM3] a héten bérbe adom. Gyerünk, fiatalember!" },
        { "DialogEvent_Pacifist_DeliverNothing", "Hé kölyök, hol van a [XENUMITEMSMISSING] Hol van a kérem szépen? A lakbér nem fizeti magát, tudod?" },
        { "DialogEvent_Pacifist_DeliverProgress", "Jó, jó... Ezek megteszik! Csak hiányzik... [XENUMITEMSMISSING] most!" },
        { "DialogEvent_Pacifist_Success01", "Elég sokáig tartott, de az üzlet az üzlet! Egy varázslatos portál, mindjárt jövök!" },
        { "DialogEvent_Pacifist_Success02", "Tessék, fogd ezeket a csini köveket, kölyök, meg kell szabadulnom egy kis súlytól. Találkozunk a túloldalon! Hehehe." },
        
        // Boss Rush
        { "DialogEvent_BossRush_Start01", "Még egy levél a nagybátyáimtól! Ez fura, mintha már csináltam volna ilyet." },
        { "DialogEvent_BossRush_Start02", "Kedves Voltaire, attól tartok, súlyos híreket hozok." },
        { "DialogEvent_BossRush_Start03", "Tudod, épp most olvastam a horoszkópomat, és olyan furcsa érzésem támadt, mintha valami szörnyűség készülne történni." },
        { "DialogEvent_BossRush_Start04", "Kiderült, hogy ez csak gáz volt, de aztán befejeztem a horoszkópom olvasását, és nagyszerű pénzügyi lehetőségeket említett, valamint azt, hogy nagy az esélye annak, hogy a családunkat elátkozzák." },
        { "DialogEvent_BossRush_Start05", "Normális esetben elvetném ezt a hülyeséget, de most kaptam egy levelet egy erdélyi fejedelemtől, akinek szüksége van egy bankszámlára, ahová befizetheti a vagyonát, így attól tartok, hogy a jóslat többi része hamarosan valóra válik." },
        { "DialogEvent_BossRush_Start06", "Bármilyen hülyén hangzik is, attól tartok, Frank valahogy kiváltott egy időhurok átkot, kölyök. Már érzem a hatását, miközben ezt a levelet írjuk." },
        { "DialogEvent_BossRush_Start07", "Az időhurok átkok megváltoztathatják magát a valóságot, amíg valamilyen nagy esemény be nem fejeződik, de ez általában nagy veszedelmeket és veszélyeket jelent, amelyeket le kell küzdeni." },
        { "DialogEvent_BossRush_Start08", "Fogalmunk sincs, mi fog történni, de reméljük, hogy készen állsz a kihívásra! - XOXO, Frank és Stein bácsik" },
        { "DialogEvent_BossRush_Start09", "U.i.: Mivel hamarosan megörökölöm annak a hercegnek a vagyonát, minden lélekkőmet csatolom ehhez a levélhez. Ez hamarosan aprópénz lesz!" },
        
        // Events - Carnival
        { "Dialog_Carnival_Invited", "Woah, egy meghívó a karneválra! 'Ezennel meghívlak benneteket egy vidám szórakozásra a Káosz Karneváljára. Keressétek meg a közeli kaput! Aláírás, Igor bácsi." },
        { "Dialog_Carnival_Boss", "Mi ez az apró betűs rész a doboz alatt? 'Ha ezt a kis verset elszavalod, ma este különleges nyereményt kapsz! Aláírás, Igor bácsi." }
    
    };

    /// <summary>
    /// Uses the same key scheme as DialogSentencesEN, so the same key selects the matching entry in
    /// either table. The two tables don't share every key. "DialogStartBossRush_01" exists only in
    /// DialogSentencesEN, so indexing this table with it throws KeyNotFoundException, while
    /// TryGetValue simply returns false. GetSpeakingCharacter never looks at this table, so a key
    /// added here but not in DialogSentencesEN can't be resolved by that method. Repeated keys, the
    /// ordinal case-sensitive comparison and the readonly-but-mutable rule all apply here exactly
    /// as for the other table.
    /// </summary>
    public static readonly Dictionary<string, string> DialogSentencesPT = new()
    {
        // Tutorial 01 - Grove Keeper
        { "DialogTutorial01_01_V", "Um corvo-correio! O que é que traz no bico?" },
        { "DialogTutorial01_02_V", "Parece uma carta dos tios Frank e Stein." },
        { "DialogTutorial01_03_S", "Querido Voltaire, os corvos disseram-nos que chegaste ao Cemitério sem ser comido por lobiporcos." },
        { "DialogTutorial01_04_F", "Que bom! O teu querido tio Frank queria dizer-te que te deixou convenientemente as chaves da casa debaixo do tapete." },
        { "DialogTutorial01_05_S", "E o teu querido tio Stein queria dizer ao mal-cheiroso do teu tio Frank que o tapete está DENTRO de casa, então precisas de arrombar a porta de qualquer maneira." },
        { "DialogTutorial01_06_F", "Independentemente dos ALEGADOS erros que eu possa ter cometido, acho importante que estejas a aprender a sobreviver sozinho, dadas as tuas recentes... mudanças de apetite." },
        { "DialogTutorial01_07_S", "Deves começar por te certificares de que consegues cultivar os teus próprios alimentos, por isso mando-te algumas instruçőes para saberes como começar." },
        { "DialogTutorial01_08_F", "Este corvo leva-te um saquinho de Bagas de Corvo para te aguentares durante um dia, portanto não te esqueças de comer sempre que tiveres fome." },
        { "DialogTutorial01_09_FS", "Agora está na hora de arregaçar as mangas, rapaz. Boa sorte!\r\n- Beijinhos e Abraços, os tios Frank e Stein" },
        
        { "DialogTutorial01_01p_V", "Um corvo-correio! O que is que traz no bico?" },
        { "DialogTutorial01_02p_V", "Mintha Frank és Stein levelezése lenne." },
        { "DialogTutorial01_03p_S", "Voltaire, a farkasok azt mondják, hogy a temetőbe kell mennünk, hogy ne a farkasoktól kapjuk el." },
        { "DialogTutorial01_04p_F", "Que bom! Mas também nos nos disseram que já arrombaste a porta da casa, apesar do teu querido tio Frank te ter deixado convenientemente as chaves da casa debaixo do tapete." },
        { "DialogTutorial01_05p_S", "O teu querido tio Stein queria relembrar ao mal-cheiroso do teu tio Frank que o tapete está DENTRO de casa, então precisavas de arrombar a porta de qualquer maneira." },
        { "DialogTutorial01_06p_F", "Independentemente dos ALEGADOS erros que eu possa ter cometido, acho importante que estejas a aprender a sobreviver sozinho, dadas as tuas recentes... mudanças de apetite." },
        { "DialogTutorial01_07p_S", "Deves começar por te certificares de que consegues cultivar os teus próprios alimentos, por isso mando-te algumas instruçőes para saberes como começar." },
        { "DialogTutorial01_08p_F", "Este corvo leva-te um saquinho de Bagas de Corvo para te aguentares durante um dia, portanto não te esqueças de comer sempre que tiveres fome." },
        { "DialogTutorial01_09p_FS", "Agora está na hora de arregaçar as mangas, rapaz. Boa sorte!\r\n- Beijinhos e Abraços, os tios Frank e Stein" },
        
        // Tutorial 02 - Glowbug Forest
        { "DialogTutorial02_01_V", "Aí vem outra carta, devo estar a desenrascar-me mesmo bem!" },
        { "DialogTutorial02_02_F", "Voltaire barátom, miért van az, hogy ennyire megrémülsz?" },
        { "DialogTutorial02_03_S", "...Ne is törődj a barátoddal, Frank, aki a szalagos incidens miatt van kórházban." },
        { "DialogTutorial02_04_S", "Estás-te a safar muito bem no que toca apanhar recursos da Natureza, agora vamos certificar-nos de que consegues cultivar esses vegetais." },
        { "DialogTutorial02_05_F", "Desta vez sou eu que te mando as instruçőes, vais ver que vão ser muito mais úteis do que as anteriores." },
        { "DialogTutorial02_06_FS", "Mint a farkasok, a farkak is a tiédben vannak. Zip, zip!\r\n- Beijinhos e Abraços, os tios Frank e Stein (mas principalmente do Frank)" },
        
        { "DialogTutorial02_01p_V", "Aí vem outra carta, devo estar a desenrascar-me mesmo bem!" },
        { "DialogTutorial02_02p_F", "Querido Voltaire, por que raios e coriscos demoraste tanto????" },
        { "DialogTutorial02_03p_S", "...Ignora o teu tio Frank, ainda está chateado por causa da incidens do tapete." },
        { "DialogTutorial02_04p_S", "Estás-te a safar muito bem no que toca a apanhar recursos da Natureza, e parece que já andas a experimentar plantar sementes." },
        { "DialogTutorial02_05p_F", "Precisas de mais prática, rapaz! Desta vezez sou eu que te mando as instruçőes, vais ver que vão wer muito mais úteis do que as anteriores." },
        { "DialogTutorial02_06p_FS", "Como dantes, os corvos estão de olho em ti. Zip, zip!\r\n- Beijinhos e Abraços, os tios Frank e Stein (mas principalmente do Frank)" },
        
        // Tutorial 03 - Grove Keeper
        { "DialogTutorial03_01_V", "Tudo feito! Mi lesz most?" },
        { "DialogTutorial03_02_S", "Voltaire barátom, jó munkát végeztél a cipők gondozásában! Most már csak egy kis idő kell, hogy rendbe jöjjön." },
        { "DialogTutorial03_03_S", "A maioria dos vegetais precisa de um ou dois dias para crescer, mas isso significa que tens de sobreviver a esta noite para colher os frutos do teu trabalho." },
        { "DialogTutorial03_04_F", "Deviamos falar-lhe ... Tényleg?" },
        { "DialogTutorial03_05_S", "Tudsz még erről beszélni, Frank?" },
        { "DialogTutorial03_06_FS", "*Provavelmente* devias colocar armadilhas à volta dessas plantaçőes, miúdo. Tudjátok, csak elővigyázatosságból!\r\n- Beijinhos e Abraços, os tios Frank e Stein" },
        
        { "DialogTutorial03_01p_V", "Ez az! Mi lesz most?" },
        { "DialogTutorial03_02p_S", "Voltaire barátom, szép munka, hogy vigyázz a lábaidra! Most már csak egy kis idő kell, hogy rendbe jöjjön." },
        { "DialogTutorial03_03p_S", "A maioria dos vegetais precisa de um ou dois dias para crescer, mas isso significa que tens de sobreviver a esta noite para colher os frutos do teu trabalho." },
        { "DialogTutorial03_04p_F", "Ah, e... os corvos disseram-nos que já ... os ... os ... conheceste." },
        { "DialogTutorial03_05p_S", "Ez igaz, de az, hogy a veszélyben van, nem jelenti azt, hogy meg kell védenie magát." },
        { "DialogTutorial03_06p_FS", "*Provavelmente* devias colocar armadilhas à volta dessas plantaçőes, miúdo. Tudjátok, csak elővigyázatosságból!\r\n- Beijinhos e Abraços, os tios Frank e Stein" },
        
        // Tutorial 04 - Grove Keeper
        { "DialogTutorial04_01_V", "De ez nem volt nehéz. És még valami, amiért figyelni kell a gyülekezeti órákra a szabadidős táborban!" },
        { "DialogTutorial04_02_S", "Kedves Voltaire, úgy tűnik, hogy hamarosan megtörténik! Nem is tudom, mit csinálsz, de mostanra már minden munkádat elvégezted, hogy elfelejtsd a terveidet, te kis szerencsétlen." },
        { "DialogTutorial04_03_F", "Por falar em estranho, estávamos sentados em cima de alguma coisa durante este tempo todo e estou a começar a sentir um formigueiro na perna..." },
        { "DialogTutorial04_04_S", "Espera, ez az... a Bruxa iránti szeretet miatt, Frank." },
        { "DialogTutorial04_05_S", "Olha, sobrinho, este corvo leva-te um manual que *alguém* encomendou do seu channel preferido das televendas." },
        { "DialogTutorial04_06_F", "Hé! Ha tudjátok, hogy nagyon jó promóciót kaptatok, kaptatok egy előfizetést a Gazeta das Trevasra!" },
        { "DialogTutorial04_07_FS", "Por favor consulta o manual enquanto preparamos a tua próxima encomenda.\r\n- Beijinhos e Abraços, os tios Frank e Stein" },
        
        { "DialogTutorial05_01_V", "Ez a levél is tartalmaz valami mást. Remélem, hogy nem lesz másik kézikönyv, mert az én sapkámban még nincs több táska!" },
        { "DialogTutorial05_02_F", "Kedves Voltaire, ez egy újdonság, ami egyáltalán nincs összefüggésben azzal, hogy mi itthon vagyunk, és a kedvenceid a házban találják meg a lányokat!" }, 
        { "DialogTutorial05_03_S", "Szóval, mi a helyzet? A jó hír az, hogy most már be lehet menni a házba." },
        { "DialogTutorial05_04_S", "A rosszabbik hír az, hogy a barátaitok nem mehetnek be a házba, mert a cső ott van, a szalag mellett." },
        { "DialogTutorial05_05_F", "Hmm... Sim, é um mistério terrível, suspeito que alguém tenha lançado um poderoso feitiço de troca de chaves pouco depois de eu ter definitivamente deixado as chaves corretas lá." },
        { "DialogTutorial05_06_S", "Olha, sobrinho, o dia foi longo, mas as your plantaçőes ainda precisam de tempo para crescer." },
        { "DialogTutorial05_07_S", "A házban van egy kis szekrény, ahol tiszták a lencsék, le kell mosakodnia, mielőtt felébred a házban." },
        { "DialogTutorial05_08_FS", "Ah e... dorme bem, podes precisar de todas as tuas forças!\r\n- Beijinhos e Abraços, os tios Frank e Stein" },
        
        { "DialogTutorial05_01p_V", "Este corvo também traz alguma coisa. Remélem, hogy nem lesz másik kézikönyv, mert az én sapkámban nincs még egy csomó táska." },
        { "DialogTutorial05_02p_F", "Kedves Voltaire, ez az újdonság nem kapcsolódik ahhoz, hogy a házunkban voltunk, hanem hogy a kedvenced megtalálta a házban lévő lányokat." },
        { "DialogTutorial05_03p_S", "Essa é a boa notícia, apesar de irrelevante, apesar de irrelevante, uma once que já que já arrombaste a porta da casa." },
        { "DialogTutorial05_04p_S", "A legjobb hír az, hogy a barátaitok nem mehetnek a házba, mert a cső ott van, a szalag mellett." },
        { "DialogTutorial05_05p_F", "Hmm... Sim, é um mistério terrível, suspeito que alguém tenha lançado um poderoso feitiço de troca de chaves pouco depois de eu ter definitivamente deixado as chaves corretas lá." },
        { "DialogTutorial05_06p_S", "Olha, sobrinho, o dia foi longo, mas as your plantaçőes ainda precisam de tempo para crescer." },
        { "DialogTutorial05_07p_S", "A házban van egy kis szekrény, ahol tiszták a lencsék, le kell mosakodnia, mielőtt felébred a házban." },
        { "DialogTutorial05_08p_FS", "Ah e... dorme bem, podes precisar de todas as tuas forças!\r\n- Beijinhos e abraços, os tios Frank e Stein" },
        // Tutorial 06 - Grove Keeper
        { "DialogTutorial06_01_V", "Aquelas criaturas estavam a atacar as minhas plantaçőes! Os tios Frank e Stein têm algumas explicaçőes para me dar." },
        { "DialogTutorial06_02_S", "Kedves Voltaire, örömmel hallottuk, hogy gyakorlatilag életben vagy." },
        { "DialogTutorial06_03_F", "És én is nagyon örülök, hogy a házunk már a pé-ben van. Nem akarom elveszíteni a pénzemet!" },
        { "DialogTutorial06_04_S", "Tudom, hogy nem szereted az erőszakot, de a növényeidet meg kell védened, hogy olyan környezetben élj, ahol nincs pocak." },
        { "DialogTutorial06_05_F", "De csak mert nem vagy igazi matróz. A szülői házak almái már a papa kezében vannak, és a papa parancsára vannak. Az eladás az egyetlen módja, hogy megszabaduljon a saját testvéreitől." },
        { "DialogTutorial06_06_F", "Pensa assim: são umas pancadinhas de bondade!" },
        { "DialogTutorial06_07_S", "Dito isto, cada tipo de vegetal vai specialmente atraente para um tipo específico de criatura." },
        { "DialogTutorial06_08_S", "E quantos mais vegetais plantares, mais mauzőes desses vais ter para lidar." },
        { "DialogTutorial06_09_FS", "Agora continua e dá uma mordida nos vegetais que tenhas plantado ou continua a planta-los até conseguir!\r\n- Beijinhos e Abraços, os tios Frank e Stein" },
        
        { "DialogTutorial07_01_V", "Soube mesmo bem! Deixa um gosto estranho na boca, mas tenho teno certeza de que está tudo studo." },
        { "DialogTutorial07_02_S", "Kedves Voltaire, örülünk, hogy megtudtuk, hogy máris a te zöldségeidet eszed!" },
        { "DialogTutorial07_03_F", "Muito best, rapaz! Ha jól gondolkodsz, akkor biztos, hogy egy kicsit máshogy szereted... a muffint, ugye? Na, végre, itt vagy a temetőben." },
        { "DialogTutorial07_04_S", "Pelo menos sabemos sabemos que o solo está cheio de nutrientes!" },
        { "DialogTutorial07_05_S", "De qualquer forma, deves ter notado que a casa está equipada com um Roupeiro mágico, uma Mesa de Alquimia de topo e um precioso Relicário." },
        { "DialogTutorial07_06_S", "Tenho a certainza que sabes como funcionam os Roupeiros, mas este tem... um pouco mais valor do que um normal. Ele permite-te trocar de aparência, mas também te deixa modificar os teus poderes de maneiras bastante únicas." },
        { "DialogTutorial07_07_F", "Uuu, fiquei com a Mesa de Alquimia! É aí que podes converter materiais em novas formas, criar sementes defensivas poderosas ou testar o sabor of petiscos bolorentos!"},
        { "DialogTutorial07_08_S", "Essa última opção é claramente opcional. Finalmente, o Relicário tem bugigangas místicas que podem desbloquear imenso potencial em todos os aspectos da tua jornada." },
        { "DialogTutorial07_09_F", "Nem, ne aggódjatok a Caldeirőes miatt! Eles vieram com um monte de receitas de sopa de Ervilha Pescada, mas as minhas misturas não eram exatamente comestíveis." },
        { "DialogTutorial07_10_S", "De azért olyan jól sikerültek, hogy ma már képesek vagyunk megfejteni minden olyan dolgot, amit itt csinálnak." },
        { "DialogTutorial07_11_S", "Isso significa que podes ver-te livre de todas as sementes indesejadas ou extra que possas ter..." },
        { "DialogTutorial07_12_S", "...Em troca da experiência de te perguntares a ti mesmo como é que o teu tio Frank foi capaz de estragar tanto uma sopa." },
        { "DialogTutorial07_13_FS", "Kísérletezzetek! Atira alguma coisa para os caldeirőes, rapaz, é muito divertido!\r\n- Beijinhos e Abraços, os tios Frank e Stein..." },
        
        // Tutorial 08 - Grove Keeper
        { "DialogTutorial08_01_V", "Santo Dente... ez a sopa volt a legjobb?" },
        { "DialogTutorial08_02_S", "Querido Voltaire, o teu tio Frank está ocupado a tentar abrir a porta da casa de banho com um clipe e uma pastilha." },
        { "DialogTutorial08_03_S", "Até agora só conseguiu mascar a pastilha, mas vou-te mantendo informado sobre o progresso dele." },
        { "DialogTutorial08_04_S", "Já deves ter reparado que te falta alguma coisa para ativar as bugigangas do Relicário ou para forjar as tuas receitas alquímicas." },
        { "DialogTutorial08_05_S", "Chamam-se Pedras de Alma, são uns cristais mágicos capazes de aprisionar as esperanças e sonhos de alguém para toda a eternidade." },
        { "DialogTutorial08_06_S", "Estes cristais são a fonte dos poderes antigos da tua família, porque lhes permite alimentarem-se da alegria de seres inocentes para manter a imortalidade vampírica." },
        { "DialogTutorial08_07_S", "Estas pedras mágicas podem ser partidas, mas apenas por seres com... alguma inclinação para as artes das trevas." },
        { "DialogTutorial08_08_S", "Itt van a bejárat, rapaz. Aki a kristály energiáját a régmúlt időkre és a régi relikviákra pazarolja, az nem fog kárpótlást kapni..." },
        { "DialogTutorial08_09_S", "De azt is, hogy ezeket a pénzeket az eredeti adományozóiknak adják át. De certainta forma, é like se estivesses a ficassar more forte através do poder da compaixão." },
        { "DialogTutorial08_10_S", "A Frank fiú azonban elvesztette a pasztillát (a cabelo del cabelo trás oldalán láttam), és így eljött a klipsz felemeléséhez." },
        { "DialogTutorial08_11_S", "Vou aproveitar a oportunidade para te enviar algumas Pedras de Alma sem que ele perceba!" },
        { "DialogTutorial08_12_S", "Tenta partir algumas dessas pedras ao gastar a sua energia no lugar que aches mais adequado.\r\n- Beijinhos e Abraços, Tio Stein" },
        
        // Tutorial 09 - Glowbug Forest
        { "DialogTutorial09_01_V", "Que boa sensação! Espero que estas almas consigam encontrar o caminho de volta para os seus corpos." },
        { "DialogTutorial09_02_S", "Kedvesem, a szíveddel együtt én is úgy érzem, hogy most már sokkal erősebb vagy!" },
        { "DialogTutorial09_03_S", "Relativamente ao progresso do teu tio com a porta da casa de banho, acho que ele se está a engasgar com o clipe." },
        { "DialogTutorial09_04_S", "E assim como o clipe que está a bloquear a garganta do tio, as Pedras de Alma também podem podem ser usadas de muitas maneiras diferentes!" },
        { "DialogTutorial09_05_S", "Por exemplo, usar Pedras de Alma à volta das tuas plantaçőes seria uma ótima maneira de garantir que elas sobrevivem durante a noite." },
        { "DialogTutorial09_06_S", "Podes ativar e restaurar Barreiras de Almas ao ativar os cristais no meio dos teus terrenos com Pedras de Alma suficientes." },
        { "DialogTutorial09_07_S", "És most, Frank is a ficar com a cara roxa. De nem tűnik fontosnak, hogy ez a fickó elviszi az utolsó Alma dele pedra-t, mert miért nem próbálkozik ezzel a barázdával?\r\n- Szép napot, Tio Stein." },
        
        { "DialogTutorial10_01_V", "Bem, espero que o tio Frank esteja melhor." },
        { "DialogTutorial10_02_S", "Querido sobrinho, receio ter more notícias." },
        { "DialogTutorial10_03_S", "Sajnálom, de Frank barátod jól van." },
        { "DialogTutorial10_04_S", "De ne aggódj, minden rendben van! Mikor a klipszet megragadta, beugrott a kocsiba, és a ház bejáratához csapódott." },
        { "DialogTutorial10_05_S", "És habár nem volt semmi baj, de azért nagyon szórakoztató volt nézni!" },
        { "DialogTutorial10_06_S", "Ele ainda está um pouco confuso, but já está a insistir que quer escrever alguma coisa, então tenho tenho a certainza que está bé." },
        { "DialogTutorial10_07_F", "qUeRiDo VoLtInO, sOu Eu PrÓpRiO, o TeU iRmÃo FrAnk. NãO cOnFiEs NoS sApOs. A áGuA nÃo CuRvA, eLa NiVeLa!" },
        { "DialogTutorial10_08_S", "Nézze, ez olyan, mintha a barátja, Frank mondta volna. Semmi olyan, ami miatt aggódnunk kéne!" },
        { "DialogTutorial10_09_S", "Portanto, rapaz, provavelmente já deves you have ter percebido como funciona a Alquimia, mas é importante relembrar que not todas as receitas requerem Pedras de Alma." },
        { "DialogTutorial10_10_S", "Miért nem próbálsz meg beszélgetni az anyagiakról, amikor látod, hogy a szívedre nézel? Biztos vagyok benne, hogy újra kell kezelnie a rendszert.\r\n- Beijinhos e Abraços, Tio Stein." },
        
        // Tutorial 11 - Siverbane Bay
        { "DialogTutorial11_01_V", "Bada-bing, bada-boom, quase que podia abrir uma carpintaria depois disto!" },
        { "DialogTutorial11_02_F", "Querido sobrinho, viste as minhas Pedras de Alma? Acordei com dor de cabeça terrível e de bolsos vazios, desconfio que a Fada dos Dentes Caninos me tenha me assaltado outra vez!" },
        { "DialogTutorial11_03_S", "Ha mégsem javítanád meg, Frank mostantól sokkal jobban érzi magát..." },
        { "DialogTutorial11_04_F", "Ah, sim, forte como um boi, como o pai dizia!" },
        { "DialogTutorial11_05_S", "Ne mondd, hogy olyan vagy, mint egy haver, de ez az elképzelésem." },
        { "DialogTutorial11_06_S", "Mas voltando a tiéd, sobrinho! Comer muita quantidade dos mesmos alimentos vai-se tornando menos nutritivo, então precisas urgentemente de preparar novos terrenos se pretends expandir a tua dieta." },
        { "DialogTutorial11_07_F", "Oooou sempre podes explorar outros caminhos de alimentação." },
        { "DialogTutorial11_08_S", "De ha a rapaz, Frank, úgy döntött, hogy le akarja vágni magát a több pépes ételről, nem folytathatja a javaslatait..." },
        { "DialogTutorial11_09_F", "Nem, nem, nem, nem, ez nem az! Nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem. És a táskákat is! És a C'thul-t is meg kell etetni a jelenlévőkkel!" },
        { "DialogTutorial11_10_S", "C'thul, a tengeralattjárók szenátora? Baús de Tesouros? Ezek... ezek nagyon jó ötletek! Biztos vagy benne, hogy nem veszel részt benne?" },
        { "DialogTutorial11_11_F", "Ó, Istenem... És ezt most a mi kisfiúnknak is elmondod?" },
        { "DialogTutorial11_12_FS", "Oké, Voltaire, küldünk utasításokat erről az új tevékenységről. Por favor, diz olá ao C'thul por nós!\r\n- Beijinhos e Abraços, os tios Frank e Stein" },
        
        { "DialogTutorial11_01p_V", "Bumm, bumm, bumm, bumm, bumm, bumm, bumm, bumm, bumm, bumm, bumm, bumm, bumm, bumm, bumm, bumm, bumm, bumm, bumm, bumm, bumm." },
        { "DialogTutorial11_02p_F", "Querido sobrinho, viste as minhas Pedras de Alma? Acordei com dor de cabeça terrível e de bolsos vazios, desconfio que a Fada dos Dentes Caninos me tenha me assaltado outra vez!" },
        { "DialogTutorial11_03p_S", "Ha mégsem javítanád meg, Frank úr most sokkal jobban érzi magát..." },
        { "DialogTutorial11_04p_F", "Ah, sim, forte como um boi, como o pai dizia!" },
        { "DialogTutorial11_05p_S", "Ne mondd, hogy olyan vagy, mint egy haver, de ez az elképzelésem." },
        { "DialogTutorial11_06p_S", "Mas voltando a tiéd, sobrinho! Comer muita quantidade dos mesmos alimentos vai-se tornando menos nutritivo, então precisas urgentemente de preparar novos terrenos se pretends expandir a tua dieta." },
        { "DialogTutorial11_07p_F", "Oooou sempre podes explorar outros caminhos de alimentação." },
        { "DialogTutorial11_08p_S", "De ha a rapaz, Frank, úgy döntött, hogy le akarja vágni magát a több pépes ételről, akkor nem folytathatja a javaslatait..." },
        { "DialogTutorial11_09p_F", "Nem, nem, nem, nem, ez nem az! Nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem. És a táskákat is! És a C'thul-t is meg kell etetni a jelenlévőkkel!" },
        { "DialogTutorial11_10p_S", "Ezek... ezek remek ötletek! Biztos vagy benne, hogy nem veszel részt semmiben?" },
        { "DialogTutorial11_11p_F", "Ah, haver... A fickók azt mondják, hogy már ismerik a C'thul-t, de miért nem jönnek máskor is?" },
        { "DialogTutorial11_12p_FS", "És ne hagyjátok figyelmen kívül a többi tevékenységet, de hagyjátok, hogy a C'thul-nak szóljon!\r\n- Köszönjük, Frank és Stein!" },
        
        // Tutorial 12 - Siverbane Bay
        { "DialogTutorial12_01_V", "Ez nagyon szórakoztató volt! Mi lesz, ha Frank és Stein mostanában eljönnek hozzám?" },
        { "DialogTutorial12_02_F", "Voltaire, nagyon örülünk, hogy C'thul úgy döntött, nem fogsz jönni." },
        { "DialogTutorial12_03_S", "Jól vagy, haver? Úgy tűnik, hogy jól nézel ki." },
        { "DialogTutorial12_04_S", "Most már biztos rájöttél, hogy a vízzel való megtöltés nehéz feladat lehet." },
        { "DialogTutorial12_05_S", "Já é difícil o suficiente apanhar água quando ela não está a tentar fugir de ti!" },
        { "DialogTutorial12_06_F", "Ah, én tudom, hogy mi van veled! Gyertek, szedjétek le ezeket a mangákat, és dolgozzatok a vízgyűjtő medence építésén." },
        { "DialogTutorial12_07_F", "Assim podes obter água fresca todos os dias com muito menos palavrőes à mistura!" },
        { "DialogTutorial12_08_S", "Precisamente. Os poços de água são reabastecidos naturalmente todas as manhãs, por isso são um óptimo investimento para usares os materiais que colhes de outras tarefas." },
        { "DialogTutorial12_09_S", "Escavar, limpar terrenos, e até alimentar o C'thul podem prover-te dos materiais que precisas!" },
        { "DialogTutorial12_10_F", "E não te esqueças da velha aventura à caça de sementes, há sempre probabilidade de encontrar algo útil quando bates em árvores e pedras." },
        { "DialogTutorial12_11_FS", "Mãos à obra, rapaz. Gyerünk, gyerünk!\r\n- Beijinhos e Abraços, os tios Frank e Stein" },
        
        { "DialogTutorial12_01p_V", "Isto foi muito divertido! Mi lesz, amit Frank és Stein mostanában nekem ad?" },
        { "DialogTutorial12_02p_F", "Kedves Voltaire, nagyon örülünk, hogy a C'thul úgy döntött, hogy nem fogsz enni." },
        { "DialogTutorial12_03p_S", "Nagyon jól vagy, haver, úgy tűnik, hogy már nem vagy a legjobb!" },
        { "DialogTutorial12_04p_S", "Most már biztos rájöttél, hogy a vízzel való megtöltés nehéz feladat lehet." },
        { "DialogTutorial12_05p_S", "Já é difícil o suficiente apanhar água quando ela não está a tentar fugir de ti!" },
        { "DialogTutorial12_06p_F", "Ah, én tudom, hogy mi van veled! Gyertek, szedjétek le ezeket a mangákat, és dolgozzatok a víztározó építésén." },
        { "DialogTutorial12_07p_F", "Assim podes obter água fresca todos os dias com muito menos palavrőes à mistura!" },
        { "DialogTutorial12_08p_S", "Precisamente. Os corvos disseram-nos que já construiste um, mas ter vários Poços é uma óptima maneira de garantir que não vais ficar without água to cedo." },
        { "DialogTutorial12_09p_S", "Lembro-te que escavar, limpar terrenos, e até alimentar o C'thul podem prover-te dos materiais que precisas!" },
        { "DialogTutorial12_10p_F", "E não te esqueças da velha aventura à caça de sementes, há sempre probabilidade de encontrar algo útil quando bates em árvores e pedras." },
        { "DialogTutorial12_11p_FS", "Mãos à obra, rapaz. Chop chop!\r\n- Beijinhos e Abraços, os tios Frank e Stein" },
        
        // Tutorial 13 - Hellfire Plains
        { "DialogTutorial13_01_V", "Itt vagyunk. Képzeljük el a Frank fiú csapatát. \"Mostanában nem találkoztunk, te kis szerencsétlen!\"" },
        { "DialogTutorial13_02_F", "Nyugi! Ez olyan egyértelmű, mint az ÁGUA, hogy az építőipari tehetségemet a családom egyik tagja adta nekem!" },
        { "DialogTutorial13_03_S", "Senki sem vesztette el egyetlen tagját sem, de az is világos, hogy senki." },
        { "DialogTutorial13_04_F", "Ez volt az első alkalom, UMA VEZ! Além disso, estamos muito melore sem e terceira perna, ouvimos muito menos piadas indecentes agora." },
        { "DialogTutorial13_05_S", "É verdade. Esquecendo isso, parabéns por concluires o teu projeto de construção, rapaz, os corvos disseram-nos que está com um aspecto impressionante." },
        { "DialogTutorial13_06_S", "Agora, assim como os vegetais precisam de tempo para crescer, os poços precisam de tempo para se reabastecerem de água. Espera um dia e volta quando puderes." },
        { "DialogTutorial13_07_F", "Biztos vagyok benne, hogy minden rendben lesz, és nem fogom elfelejteni, hogy máris el kell mennem a tengerpartra, nem igaz? Hé, hé, hé, hé!" },
        { "DialogTutorial13_08_F", "Ez a mi kis szerencsétlenünk egy igazi szerencsétlen! Hé, hé, hé!" },
        { "DialogTutorial13_09_FS", "Até depois, sobrinho! Boa sorte esta noite a agitar as ÁGUAS Hehehehehehe!\r\n- Beijinhos e Abraços, os tios Frank e Stein" },
        
        // Tutorial 14 - Hellfire Plains
        { "DialogTutorial14_01_V", "Friss víz, friss vízzel, és egy kis pezsgővel." },
        { "DialogTutorial14_02_F", "Kedves barátom, először is, ültess növényeket, ahol a szerencsétlenek örökre elszáradnak, és most, hogy a cemitériás folyadékot is elkeveredjen... O nosso pai ia ficar orgulhoso!" },
        { "DialogTutorial14_03_S", "Ah, igen, a papa Victor volt a legjobb. Nem volt valami nagyszerű, amikor a neveit adta, és nagyon megváltozott, amikor Franket szülte, de utána egy igazi géniusz volt." },
        { "DialogTutorial14_04_F", "A genialidade deve correr no sangue de família!" },
        { "DialogTutorial14_05_S", "Por falar em correr e família, talvez precises de acelerar o passo, sobrinho." },
        { "DialogTutorial14_06_S", "Acabamos de receber notícias dos corvos do castelo da tua família. Dizem que o teu pai pode andar a convocar... Vilőes." },
        { "DialogTutorial14_07_F", "Eu nunca entendi porque é que que dizem que eles sait, todos eles têm poderes incríveis! Uns fazem SWOOSH, ca-chiiing, AWOOO! Outros é mais flap-flap-bzzz, wah-wah, KER-BLAM! E depois há um qu--" },
        { "DialogTutorial14_08_F", "OoOh, CoReS bOnItAs! De QuAlQuEr MaNeIrA, sE oS oLhArEs NoS oLhOs E eLeS pEsTaNeJaReM dUaS vEzEs, É pOrQuE sÃo RePtIlIaNoS!" },
        { "DialogTutorial14_09_S", "Hagyjál már, te kis szerencsétlen, de a te Frank barátodnak nem kell erőszakoskodnia, hogy valami értelmes dolgot tegyen. Ő egy kicsit fanatikus, amikor a Vilmosoknál van, de garantálom, hogy nincs benne semmi, amiért ő a barátom lenne." },
        { "DialogTutorial14_10_S", "A ház bejárata csak egy pillanatra nyílt ki, és a fiú elhatározta, hogy megoldja ezt a problémát." },
        { "DialogTutorial14_11_S", "Most pedig, ha a serio-t akarja, akkor menjen el. Ha egy Vilmos elkapja a parádéját, akkor meg kell próbálnia elmenekülni, és még ma meg kell ennie a kaját." },
        { "DialogTutorial14_12_FS", "HeE-hEe! BoA sOrTe VoLtInO!\r\n- Szép napot, Frank és Stein!" },
        
        // Tutorial First Boss - Castle Garden -> WhateverWoods
        { "DialogTutorialFirstBoss_01", "Hé, mi van a szürke káposztával? Elsőbbséget kell élveznie." },
        { "DialogTutorialFirstBoss_02", "Kedves Voltaire, nem hiszem, hogy el tudtad volna veszíteni a papa egyik csirkéjét. És a pisztolyokat is felszedte, amíg a szarvai nem lettek szellősek?" },
        { "DialogTutorialFirstBoss_03", "A végeredmény lenyűgöző volt, de a Völgyek soha nem pusztulnak el igazán, és most, hogy egy ilyenre rátaláltál, a többi gyorsan követni fog." },
        { "DialogTutorialFirstBoss_04", "Tens de dar de frosques, rapaz!" },
        { "DialogTutorialFirstBoss_05", "Nem akarok egyetérteni Frank barátod vulgáris megnyilvánulásával, de igaza van." },
        { "DialogTutorialFirstBoss_05_NewLine", "Ha itt maradsz, az egyre veszélyesebbé válik, és elveszted az eszed, hogy még egy kicsit többet láss." },
        { "DialogTutorialFirstBoss_06", "Podemos conjurar an portal agora mesmo, enquanto todas as almas que acabaste de libertar ainda estão a fortalecer esse território..." },
        { "DialogTutorialFirstBoss_06_NewLine", "Mas vais precaisar de partir algumas Pedras de Alma para passar por ele." },
        { "DialogTutorialFirstBoss_07", "As Pedras de Alma que recuperaste ao derrotar aquele Vilão devem ser mais do que suficientes, certifica-te só que não esperas demasiado para saltar no portal!" },
        { "DialogTutorialFirstBoss_08", "Só o conseguimos manter aberto até ao pôr do sol de hoje, portanto vais ficar por tua conta durante algum tempo se decidires ficar. Escolhe com cuidado!" },
        { "DialogTutorialFirstBoss_09", "De ne aggódj! A szívünk majd megtalálja, ahol csak akarja. Majd meglátjuk!" },
        { "DialogTutorialFirstBoss_10", "O portal deve ficar ativo pela hora que estiveres a ler isto, portanto está na hora na tomares a decisão, rapaz!\r\n- Beijinhos e Abraços, os tios Frank e Stein" },
        // Tutorial Second Boss - Graveyard -> We meet C1 or HunterGround
        { "DialogTutorialAfterBosses_01", "Ez volt az első alkalom, hogy megkértem, hogy jöjjön el!" },
        { "DialogTutorialAfterBosses_02", "Muito best, sobrinho! Tudjátok, mit kell tennetek, most már ideje dönteni. Egy csodálatos portálon keresztül haladunk!\r\n- Sok szerencsét, Frank és Stein!" },

        // After the Castle boss rush
        { "DialogAfterDracula_01", "Megvan. A papa mindig is visszautasította, hogy beszéljen, de a pokol egy olyan nyelv, amit ért. Tudom, hogy el akarja fogadni, de mostanában már nem akarja, hogy visszahívjon." },
        { "DialogAfterDracula_02", "Jól vagy, haver? Ne higgyük el, hogy nem hisszük el, ha azt mondjuk, hogy elvesztettük a nagybátyámat!" },
        { "DialogAfterDracula_03", "Jól vagy, Voltaire? Mindig is azt hittem, hogy a kedvenc fiam leszel." },
        { "DialogAfterDracula_04", "De ő az egyetlen... Á, nem is tudom... Ünnepeljük meg!" },
        { "DialogAfterDracula_05", "Nem, nem, nem, nem, nem. Ünnepelünk? Igen, ünnepelünk?" },
        { "DialogAfterDracula_06", "Hogy is van ez? Miért nem ünnepelünk? Elég volt, ugye?" },
        { "DialogAfterDracula_07", "Hmm... biztos, hogy elment! Biztos vagyok benne, hogy nincs semmi, ami miatt aggódnunk kéne, nem egy bocadinho!" },
        { "DialogAfterDracula_08", "Frank? Miért vagy ilyen hülye? Te soha nem fogsz baszakodni, Frank. FRANK, MONDD MEG, MIT AKARSZ!" },
        { "DialogAfterDracula_09", "Jól van, jól van! Bolas, egy ember nem tanulhat meg profi módon asszisztálni anélkül, hogy ne lenne más gyanúsabb, köcsög." },
        { "DialogAfterDracula_10", "Portanto, eu posso ou ou não have mandado acidentalmente um dos nossos corvos para a Matriarca com... alguns nomes que certain pessoas podem achar ofensivos e uma fotografia nossa a cavar uma sepultura." },
        { "DialogAfterDracula_11", "MANDASTE UMA FOTOGRAFIA À MATRIARCA DE PÁ NA MÃO?" },
        { "DialogAfterDracula_12", "AHA, DE EZ NEM FOG MEGTÖRTÉNNI, HOGY NE KELLJEN ELFELEJTENIE! HOGY TUDHATNÁM MEG, HOGY A POKOL KÖDÉBEN, A POKOL KÖDÉBEN, A VOLTAIRE-T A HÁZÁBA VINNÉ, ÉS ELSZÁLLÍTANÁ A POKOLBA?" },
        { "DialogAfterDracula_13", "Ah, PERFEITO, para além de tudo, agora também temos que nos preocupar com a Matriarca!" },
        { "DialogAfterDracula_18", "Nós vamos fazer as malas, rapaz, e sugiro que faças o mesmo. Úgy tűnik, a kalandozásunk még nem ért véget. Gyerünk, menjünk!" },

        // Tutorial 19 - Green Grove
        { "DialogArriveGreenGrove_01", "Ez a hely tökéletes! Semmi rossz nem történik egy magányos bozótosban lévő kunyhóban." },
        { "DialogArriveGreenGrove_02", "Voltaire, a szarvasok azt mondják, hogy jól nézel ki, és a bozótosban is, nagyon jól." },
        { "DialogArriveGreenGrove_03", "Ha zöld, az azért van, mert nem őrült! Hé, hé, hé, hé! Nem az én kedvencem, de ez a legjobb. Nem semmi." },
        { "DialogArriveGreenGrove_04", "A friss levegő és az egyetlen gyümölcs, ami itt van, megkönnyítené a műveleteket, de mindig csak a legfinomabb foltok vannak rajta." },
        { "DialogArriveGreenGrove_05", "Ouvi dizer que havia aí bestas enormes à espreita, e até mesmo algumas daquelas árvores mágicas antigas que conseguem comer seres vivos inteiros! Jól szórakozik, ugye?" },
        { "DialogArriveGreenGrove_06", "Szép volt!\r\n- Üdvözlet, Frank és Stein." },

        // Tutorial 20 - Glowbug Forest
        { "DialogArriveGlowbugForest_01", "Isto é... Um cogumelo gigante transformado em casa? A Frank és Stein fiúk ugyanolyan tehetségesek!" },
        { "DialogArriveGlowbugForest_02", "NÉZZÉTEK MEG EZT A FOGHÍJTELKET!" },
        { "DialogArriveGlowbugForest_03", "...ÉS MOST IS EZT AKAROD, HOGY ÍRJAK NEKED?" },
        { "DialogArriveGlowbugForest_04", "Ó, ez az igazság... Kedves barátom, ne gyere a kórházba! Tudom, hogy ez nagyon finom és ízletes, és senki sem veszi észre, hogy ez egy kis mordidinha..." },
        { "DialogArriveGlowbugForest_05", "Acho que há uma história muito real por detrás desta recomendação." },
        { "DialogArriveGlowbugForest_06", "Naaã, Não faço ideia do que estás a falar! Sou só uma pessoa muito criativa, o pai sempre disse que eu tinha futuro na escrita criativa." },
        { "DialogArriveGlowbugForest_07", "De qualquer forma, a sério, fica longe dos cogumelos, rapaz, ainda tenho bolhas da vez... quer dizer, eu teria bolhas se.... Ne csináld már, oké?" },
        { "DialogArriveGlowbugForest_08", "Agora contempla esse ambiente e aproveita a nova casa!\r\n- Beijinhos e Abraços, os tios Frank e Stein" },

        // Tutorial 21 - Southern Barrens
        { "DialogArriveSouthernBarrens_01", "Ufa, a legjobb, ha 300-as fényvédővel védekezel!" },
        { "DialogArriveSouthernBarrens_02", "Kedvesem, de mire gondolsz? Hallottál már a vámpír történetéről, aki a sivatagban él? Nem? Akkor mondd meg, hogy nem létezik!" },
        { "DialogArriveSouthernBarrens_03", "Nyugodj meg, jól van! Mindenki tudja, hogy a vámpírok azért nem járnak sokat a zónákban, mert utálnak a fővároson kívül élni." },
        { "DialogArriveSouthernBarrens_04", "Ha van sapka, ha nincs, ha nincs, a helyzet az, hogy ugyanúgy megtalálják mindazt, amit kell ahhoz, hogy megmeneküljenek a sziklák között, jóember." },
        { "DialogArriveSouthernBarrens_05", "Ne hagyjátok magatokat, srácok, a munkában és a sok folyadékban.\r\nP.S. - Ignora a parte dos líquidos, os vegetais chegam bem!\r\n- Beijinhos e Abraços, os tios Frank e Stein" },

        // Tutorial 22 - Hunting Grounds
        { "DialogArriveHuntingGrounds_01", "Que sítio bonito, há tantos bichinhos!" },
        { "DialogArriveHuntingGrounds_02", "NE HAGYJÁTOK, HOGY A BICSKÁITOK ELPUSZTULJANAK!" },
        { "DialogArriveHuntingGrounds_03", "...NEM TUDOK ILYENEKET ÍRNI, FRANK." },
        { "DialogArriveHuntingGrounds_04", "Nem érünk rá! Ez egy szörnyű hiba volt, Voltaire, de nem lehet, hogy mindenhol ott vannak." },
        { "DialogArriveHuntingGrounds_05", "Hé, ki az?" },
        { "DialogArriveHuntingGrounds_06", "Millióan vannak... ...és van egy csomó... Garras afiadas... ...és hosszúak..." },
        { "DialogArriveHuntingGrounds_07", "...Estás a falar dos ratinhos fofos que vivem lá nos terrenos?" },
        { "DialogArriveHuntingGrounds_08", "DE LEHET, HOGY ŐK A PATKÁNYOK!" },
        { "DialogArriveHuntingGrounds_09", "LOBI-PATKÁNYOK NEM LÉTEZNEK. CSAK A SZARVASBOGARAK..." },
        { "DialogArriveHuntingGrounds_10", "Tényleg, a JAVALOBOSOK? Ezek tényleg szörnyűek!" },
        { "DialogArriveHuntingGrounds_11", "Desde que continues a flutuar and com os pés fora do chão, deves ficar bem, Voltaire. Boa sorte, rapaz!\r\n- Beijinhos e Abraços, os tios Frank e Stein." },

        // Tutorial 23 - Siverbane Bay
        { "DialogArriveSiverbaneBay_01", "Nem akarod megenni a fegyvereidet? Szuper! Imádom a tengerparti sétányokat!" },
        { "DialogArriveSiverbaneBay_02", "Kedvesem, használhatnád a házban levő, nem túl erős melltartómat. Sajnos csak egy van, de a Stein barátod nem tudja, hogy mit csináljon, de ő visszautasítja, hogy engem segítsen." },
        { "DialogArriveSiverbaneBay_03", "Ah, a tengerparti ház. A papa el akart minket vinni innen a halászati útjainkra!" },
        { "DialogArriveSiverbaneBay_04", "Isso foi quando comi aquela sopa deliciosa que fez com que todas as criaturas marinhas quisessem ser minhas amigas?" },
        { "DialogArriveSiverbaneBay_05", "Isso foi o isco de peixe que comeste, e elas estavam a tentar comer-te, mas sim, e foi também quando conhecemos o C'thul." },
        { "DialogArriveSiverbaneBay_06", "Cuidado com as gaivotas, rapaz, elas fazem cocó em todo o lado.\r\n- Beijinhos e Abraços, os tios Frank e Stein" },

        // Tutorial 25 - Snowscale Tundra
        { "DialogArriveSnowscaleTundra_01", "Brrr, está aqui tanto frio! Pergunto-me se por acaso o tio Frank já alguma vez comprou daqueles aquecedores de dentes das televendas." },
        { "DialogArriveSnowscaleTundra_02", "Kedves barátom, van még egy kis időm, amit még nem láttam!" },
        { "DialogArriveSnowscaleTundra_03", "Ah, gyerünk, ez nagyon jó lesz." },
        { "DialogArriveSnowscaleTundra_04", "SZERETLEK! A szerelmek, és az a gyakorlat, hogy nem kell használni őket!" },
        { "DialogArriveSnowscaleTundra_05", "Ha megkérdezném, hogy nem kérdezed meg, hogy nem akarsz-e a lábad nélkül szeretkezni?" },
        { "DialogArriveSnowscaleTundra_06", "Nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem. O anúncio era muito convincente e eles estavam a oferecererum um grande desconto limitado para os próximos 10 pedidos, então comprei 20!" },
        { "DialogArriveSnowscaleTundra_07", "Deixa-me ver ver see percebo. São luvas. De nincs ujjuk. Nem tenyérnyi. És az egyetlen dolog, ami van, az a pulzusuk? Karkötőt vettél egy szép kis karkötőért?" },
        { "DialogArriveSnowscaleTundra_08", "Én... Igen, de van egy szép kis ruhám, amit el kell készítenem." },
        { "DialogArriveSnowscaleTundra_09", "Desculpa se te demos esperanças, mas parece que estás sozinho contra o frio.\r\nMaradj nyugodt, rapaz!\r\n- Beijinhos e Abraços, os tios Frank e Stein" },

        // Tutorial 26 - Castle Garden
        { "DialogArriveCastleGarden_01", "Lar, doce lar... Igen, persze." },
        { "DialogArriveCastleGarden_02", "Itt vagyunk, fiam. A vonal végén." },
        { "DialogArriveCastleGarden_03", "Ez volt a legjobb alkalom, hogy lássam, hogy fejlődsz, nem csak a lábadban, hanem a többi társaddal együtt is." },
        { "DialogArriveCastleGarden_04", "És az, hogy más gyerekekkel is megismerkedhettem, nagyon szórakoztató volt, heheh!" },
        { "DialogArriveCastleGarden_05", "És mégegyszer fogok tornázni. Apanha-os, Voltaire, está na hora do baile." },
        { "DialogArriveCastleGarden_06", "Baile? Hé, apa, én azt hittem, hogy ez az egész csak egy játék, de a kezdetektől fogva rosszul láttam a kontextust." },
        { "DialogArriveCastleGarden_07", "Tu consegues, rapaz, agora continua nessa agricultura!\r\n- Beijinhos e Abraços, os tios Frank e Stein" },

        // Tutorial 27 - Hellfire Plains
        { "DialogArriveHellfirePlains_01", "A papa nem tudta, hol van az anyja, amíg nem kérdezte, hogy hova megy. Ez a hely nagyon veszélyes!" },
        { "DialogArriveHellfirePlains_02", "Kedves drágám, reméljük, hogy a ház központi vizesblokkját is kipróbálhatod." },
        { "DialogArriveHellfirePlains_03", "Legyen egy kicsit magasabban, de ne aggódjon, nem fog megjavulni... a csónak láva, heheh!" },
        { "DialogArriveHellfirePlains_04", "Második nap, rapaz, ideje befejezni a napodat." },
        { "DialogArriveHellfirePlains_05", "Falamos mais tarde, talvez até mais cedo do que imaginas!\r\n- Köszönöm, Frank és Stein." },

        // Tutorial 28 - WhateverWoods
        { "DialogDefeatGroveKeeper_01", "Hát, ez az, amiért elmentél." },
        { "DialogDefeatGroveKeeper_02", "Kedves barátom, jó lenne, ha nem csinálnál egy kis szünetet, mert most már ideje lenne elmenned... még egyszer!" },
        { "DialogDefeatGroveKeeper_03", "Folytasd a meglepetést, kisfiam, a bozótvárosi őrző a legősibb és egyben a legveszedelmesebb ember volt az apád parancsnokságán." },
        { "DialogDefeatGroveKeeper_04", "De ha a papa ellen fordult, nem tudta megtenni, mert megölte a rossz fiút." },
        { "DialogDefeatGroveKeeper_05", "Hehehehehehehehe!" },
        { "DialogDefeatGroveKeeper_06", "Agora o importante é ires para um sítio novinho em folha.\r\n- Beijinhos e Abraços, os tios Frank e Stein" },

        // Tutorial 29 - C4
        { "DialogDefeatBugbug_01", "Ez volt a legnagyobb sértés, amit valaha láttam!" },
        { "DialogDefeatBugbug_02", "O que foi rapaz, tens um bicho atrás da orelha?" },
        { "DialogDefeatBugbug_03", "Os corvos disseram-nos que fizeste um excelente trabalho com o Bugbug e as ninhadas de Buglings, boa!" },
        { "DialogDefeatBugbug_04", "Agora está na hora de fazeres como um gafanhoto e pulares dessa floresta para fora antes que mais Vilőes te encontrem!\r\n- Beijinhos e Abraços, os tios Frank e Stein" },

        // Tutorial 30 - C2
        { "DialogDefeatSandrhino_01", "Gyerünk, gyerünk, gyerünk!" },
        { "DialogDefeatSandrhino_02", "Kedves Voltaire, mondd meg, hogy messze vagy attól, hogy elszállj a poeira-tól." },
        { "DialogDefeatSandrhino_03", "Que engraçadinho. Örülök, hogy jól vagy, Voltaire, de tens mesmo de te apressar e entrares no próximo portal antes que a situação piore ainda mais." },
        { "DialogDefeatSandrhino_04", "Nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem, nem." },
        { "DialogDefeatSandrhino_05", "Micsoda mókamester, aki most itt van!" },
        { "DialogDefeatSandrhino_06", "Continua assim, rapaz, estás a safar-te muito bem! Falamos contigo do outro lado do portal.\r\n- Beijinhos e Abraços, os tios Frank e Stein" },

        // Tutorial 31 - C3
        { "DialogDefeatHogRider_01", "És hogy a Javalobók mindig is igaziak voltak, végleg! Hű, de halottak." },
        { "DialogDefeatHogRider_02", "Voltaire, ez rendkívüli volt, de remélem, hogy senki sem bántotta meg." },
        { "DialogDefeatHogRider_03", "Várjon, most én jövök, hogy megírjam a levelet!" },
        { "DialogDefeatHogRider_04", "Mi az? Te mondtad, hogy én fogok először írni, és... A kocsik és a kocsik, én már láttam a kocsit." },
        { "DialogDefeatHogRider_05", "Hé. E sim, rapaz, se começares a notar algum crescimento de pelos no peito, das duas uma: ou te estás a transformar num lobisomem ou te estás a transformar num adulto. Ambos os desfechos são assustadores!" },
        { "DialogDefeatHogRider_06", "Tíz új portál van a kezünkben, és ez nagyon jó!\r\n- Beijinhos e Abraços, os tios Frank e Stein" },

        // Tutorial 32 - C5
        { "DialogDefeatElCapitan_01", "Ufa, isto foi fantasmagórico!" },
        { "DialogDefeatElCapitan_02", "Querido sobrinho, bom trabalho a lidares com o El Capitan! Nem könnyű fantáziákkal játszani, de te jól csináltad." },
        { "DialogDefeatElCapitan_03", "Simán! Elküldted a fantáziádat oda, ahonnan jöttél. Voltaire, a fantáziaképek!" },
        { "DialogDefeatElCapitan_04", "Tudod, ez egy nagy lehetőségekkel teli cím volt." },
        { "DialogDefeatElCapitan_05", "Eu pessoalmente acho os piratas muito fixes, e os fantasmas super radicais, but fantasmas piratas? Rudes e not lhes podemos bater, sãt a legjobb kombináció." },
        { "DialogDefeatElCapitan_06", "Vamos embora, rapaz, onde queres ancorar a seguir?\r\n- Beijinhos e Abraços, os tios Frank e Stein." },

        // Tutorial 33 - C6
        { "DialogDefeatYeetus_01", "Esta foi a luta de bolas de neve mais difícil da minha não-vida!" },
        { "DialogDefeatYeetus_02", "Querido Voltaire, ha nem is leszel olyan zavart, de tudd meg, hogy ilyen nagyszerű vagy." },
        { "DialogDefeatYeetus_03", "És én azt hittem, hogy a volt feleségem frigid." },
        { "DialogDefeatYeetus_04", "A one one coisa começada por \"ex\" amit a fiad, Frank, kapott, az egy kirúgási levél volt az iskolából." },
        { "DialogDefeatYeetus_05", "De nem kell, hogy így legyen, Stein! Nekem is megvannak a magam gondolatai és érzései!" },
        { "DialogDefeatYeetus_06", "Több érzésem van, mint gondolataim, ez biztos." },
        { "DialogDefeatYeetus_07", "Não interessa, está na hora de patinar daqui para fora, rapaz!\r\n- Beijinhos e Abraços, os tios Frank e Stein" },

        // Quests related
        { "DialogRandomQuest_01", "Estás-te a safar muito best, rapaz! Itt van egy új feladat.\r\n- Beijinhos e Abraços, os tios Frank e Stein" },
        { "DialogRandomQuest_02", "Voltaire barátom, elég rostot eszik? Ah, pois, esquece. Novas tarefas para ti a caminho! \r\n- Beijinhos e Abraços, os tios Frank e Stein..." },
        { "DialogRandomQuest_03", "Elmondjuk, hogy a házunkban nem kell a 300-as fényvédővel védekeznünk, mert így nem fogunk bronzosodni a magasság miatt. Os vampiros costumam bronzos, certo? De qualquer forma, aqui está uma nova missão para ti! \r\n- Sok szerencsét, Frank és Stein!" },
        { "DialogRandomQuest_04", "Hé, kislány, ha mostanában egy könyvre bukkansz... \"Cinquenta Tons de Celeiro\" Itthon van, de kérem, ne olvassa el. Nem a mezőgazdaságról szól. De hát ez az új feladat! \r\n- Üdvözlöm önöket, Frank és Stein!" },
        { "DialogRandomQuest_05", "Kedves Voltaire, a következő instrukciók kissé zavaróak lehetnek, de úgy tűnik, mindent kézben tartunk. Boa sorte! \r\n- Beijinhos e Abraços, os tios Frank e Stein" },
        { "DialogRandomQuest_06", "A legjobb, ami a legjobb volt! Most pedig, hová megyünk? \"Melhor\"? Valamelyik erdélyi városban? Nem tudom, de ez egy emberi megnyilvánulás, és ők jobban tudják, mint én. A lista de tarefas que segue is um pouco antiga, desculpa a poeira! \r\n- Beijinhos e Abraços, os tios Frank e Stein" },
        { "DialogRandomQuest_07", "Kedves Voltaire, ahogy az autósok mondják, ne hagyd magad! Nós sabemos, um pouco mórbido, mas pelos vistos os enforcamentos estão na moda outra vez. De qualquer forma, aqui está uma nova lista!\r\n- Beijinhos e Abraços, os tios Frank e Stein" },
        { "DialogRandomQuest_08", "Toc-toc. Quem é? A galinha. A galinha quem, perguntas tu? É a galinha que atravessou a estrada! Hahahahah, estamos mesamos mesamos apanhar o jeito nesta coisa do humor. Oké, akkor csináljuk meg ezt a feladatot most!\r\n- Beijinhos e Abraços, os tios Frank e Stein" },
        { "DialogRandomQuest_09", "Esta coisa da agricultura combina mesmo contigo, rapaz! Vamos ver se consegues fazer estas tarefas novas.\r\n- Beijinhos e Abraços, os tios Frank e Stein" },
        { "DialogRandomQuest_10", "Todo esse trabalho mágico e andar a flutuar devem manter-te em forma, rapaz! Itt van egy új feladat.\r\n- Sok szerencsét, Frank és Stein!" },
        { "DialogRandomQuest_11", "Já ouviste falar do menino que se transformou num cogumelo quando caiu num buraco? A szemtanúk szerint nagyon jól nézett ki. Á, itt vannak a te feladatod!\r\n- Sok szerencsét, Frank és Stein!" },
        { "DialogRandomQuest_12", "Os corvos disseram-nos que os teus legumes estão muito bonitos! Um deles também fez um comentário sobre o sabor, então devem-te faltar um ou dois vegetais. Aqui estão algumas tarefas novas para compensar!\r\n- Beijinhos e Abraços, os tios Frank e Stein" },

        // Quest rewards related
        { "DialogReward_01", "Mais uma feita, estás mesmo a safar-te nisto!\r\n- Beijinhos e Abraços, os tios Frank e Stein" },
        { "DialogReward_02", "Trabalh-o ça va bien! É \"Szép munka, hogy elvégezzétek ezt a feladatot.\" franciául.\r\n- Beijinhos e Abraços, os tios Frank e Stein" },
        { "DialogReward_03", "Bom trabalho, rapaz.\r\n- Beijinhos e Abraços, os tios Frank e Stein." },
        { "DialogReward_04", "Muito jól, rapaz, lenyűgöző.\r\n- Beijinhos e Abraços, os tios Frank e Stein..." },
        { "DialogReward_05", "Épp ez az, fiam, úgy tűnik, hogy könnyű volt!\r\n- Beijinhos e Abraços, os tios Frank e Stein." },
        { "DialogReward_06", "Befejezted? Nyugodj meg, te szerencsétlen, nem tudtunk ilyen szomorúan írni!\r\n- Üdvözlet, Frank és Stein." },
        { "DialogReward_07", "A ti terepeteket is tartsátok rendben, mert ez az, amit csináltok! Bom trabalho, sobrinho.\r\n- Beijinhos e Abraços, os tios Frank e Stein" },
        { "DialogReward_08", "Ha ezt a feladatot egy kicsit gyorsabban elvégzitek, akkor kaptok egy kis pénzt a gyorsaságért!\r\n- Beijinhos e Abraços, os tios Frank e Stein" },
        { "DialogReward_09", "Flutuas como um vampiro e picas como uma ervilha! Egy igazi, egzotikus és pikáns ervilha, érthető. Tarefa concluída!\r\n- Beijinhos e Abraços, os tios Frank e Stein" },

        { "DialogRewardReceived_01", "Recebeste [X] [REWARD]" },
        // Change Biome
        { "DialogChangeBiome_01", "Voltaire, ez a terület nem biztonságos. Segítünk, hogy új életet kezdjen, de ne feledje, hogy ez a hely nem a maga dolga." },

        // Events
        // DefaultDeliver
        { "DialogEvent_Deliver_Default_Intro01", "Hihih, szia, te kis lázadó! Kicsit szomorú vagy, de jól érzed magad?" },
        { "DialogEvent_Deliver_Default_Intro02", "Pontosan tudom, mit kell tennem, hogy felvidítsalak, de tudnál segíteni ennek a szegény kislánynak? Ezek a nagydarabok mégsem azok, aminek látszanak." },
        { "DialogEvent_Deliver_Default_Intro03", "Nem, nem, nem, nem, nem, nem, nem. [X] [EVENTITEM] ...hogy elintézzem a... ööö... szappanoperámat. Lehetnél jószívű, és hoznál nekem párat?" },
        { "DialogEvent_Deliver_Default_DeliverNothing", "Meu querido, esqueceste-te dos [X] [EVENTITEM] que te pedi? Nem hiszem, hogy van valamid... Majd én megmondom." },
        { "DialogEvent_Deliver_Default_DeliverProgress", "Excelente, excelente, estes servem de certeza! Csak egy kis időre van szükségem. [MISSINGX] [EVENTITEM] és most már megtehetem, hogy... nagylelkűen megjutalmazlak, hahó!" },
        { "DialogEvent_Deliver_Default_Success01", "Hihih, ezek tökéletesek! Micsoda nagylelkűség, kedvesem." },
        { "DialogEvent_Deliver_Default_Success02", "Toma, pega nisto. Nem akarok többet mondani, hahó!" },
        // DefaultFindPet
        { "DialogEvent_FindPet_Default_Intro01", "Ahhh, én vagyok az! Micsoda szomorú helyzet, micsoda szenvedés... a legnagyobb igazságtalanság ebben az életben!" },
        { "DialogEvent_FindPet_Default_Intro02", "Estava a ser uma bela e adorável manhã de preparação de fantásticas poçőes e realização de espantososos rituais... até que o desastre ocorreu." },
        { "DialogEvent_FindPet_Default_Intro03", "O meu companheiro de estimação, de tudo de mal que poderia acontecer... O Senhor Mexerico está desaparecido! Será que a sua alma bondosa segített ebben a szép donzelában?" },
        { "DialogEvent_FindPet_Default_Intro04", "Talán... a mexikói uram megpróbált elmenekülni? Por favor, alma bondosa, tudnád megmenteni a barátomat a quatro patas-tól?" },
        { "DialogEvent_FindPet_Default_DeliverNothing", "Szegény mexikói, hová mész? Megpróbáltad elhozni őt ezekről a földekről? Lembre-se de procurarar nas pequenas fendas do chão!" },
        { "DialogEvent_FindPet_Default_Success", "Senhor Mexerico, a bizalmasom, akit nagyon szeretek! Que ocasião alegre, que esforço bem-sucedido! Közelítsd meg, szerelmem, és élvezd a nagylelkűségét ennek a nagyszerű donzelának!" },

        // Events - Merchant
        { "DialogEvent_Merchat_Default_Intro01", "Közeledj, közeledj, közeledj! E quem und tu? Já chega de falar sobre ti, e agora ouve a história da loja-de-vasoura-completa da Ylga!" },
        { "DialogEvent_Merchat_Default_Intro02", "Provedora de artefactos extravagantes, colecionadora de quinquilharias mágicas, uma exímia em... Bem, principalmente em palavras caras, a minha mãe ofereceu-me um dicionário quando era mais nova!" },
        { "DialogEvent_Merchat_Default_Intro03", "Não sejas tímido, dá uma olhada no meu empório do dia - posso possuir algo que agrade a tua imaginação!" },
        { "DialogEvent_Merchat_Default_EmptyShop", "Bem, parece que tens os bolsos mais fundos que o meu armazém! Köszönöm a látogatást, kedves barátom." },
        
        // Events - Pacifist
        // Intro
        { "DialogEvent_Pacifist_Start01", "Uau, os tios tinham razão acerca deste lugar, olha para todos estes terrenos vazios à espera de serem semeados!" },
        { "DialogEvent_Pacifist_Start02", "Querido sobrinho, tenho a certeza de que estás ansioso para começar os teus trabalhos agrícolas, mas lembra-te de parar e cheirar as flores de vez em quando!" },
        { "DialogEvent_Pacifist_Start03", "Falando em cheiro, provavelmente vais ter de lidar com aquela ameixa podre e velha, o Sr Viktor." },
        { "DialogEvent_Pacifist_Start04", "Ez nem egy módja annak, hogy megkérdőjelezzük a kedvesünket, mivel van egy... különös szaga." },
        { "DialogEvent_Pacifist_Start05", "Az a különös, hogy egy ilyen kicsi ember, mint ő, milyen nagyot tud szólni a szívemben." },
        { "DialogEvent_Pacifist_Start06", "Inkább költsd el a pénzed a kriptapapírra, minthogy a seggedet fizessed." },
        { "DialogEvent_Pacifist_Start07", "Ez nem igazságos, hiszen nem tudtam, hogy a kripták piaca hanyatlóban van?" },
        { "DialogEvent_Pacifist_Start08", "Úgy tűnik, hogy Viktor úr nem fog fizetni, amíg a fizetés meg nem történik, és a férjének is meg kell vele egyeznie, mielőtt elvesztik." },
        { "DialogEvent_Pacifist_Start09", "De ne aggódjon, rapaz, gyanítom, hogy meg akarja nézni, hogy megmentse magát, és meglátja, milyen szépen fogadja Viktor urat... ha már nem fogadja el... semmit." },
        { "DialogEvent_Pacifist_Start10", "Most pedig beszélgessetek az emberrel, és ne haljatok meg! Hé, hé, hé!\r\n- Üdvözlet, Frank és Stein." },
        { "DialogEvent_Pacifist_Enum1Items", "[X1] [EVENTITEM1]" },
        { "DialogEvent_Pacifist_Enum2Items", "[X1] [EVENTITEM1] E [X2] [EVENTITEM2]" },
        { "DialogEvent_Pacifist_Enum3Items", "[X1] [EVENTITEM1], [X2] [EVENTITEM2] e [X3] [EVENTITEM3]" },
        // First individual
        { "DialogEvent_Pacifist_FirstIntro01", "Hé, ember, te kis szerencsétlen!" },
        { "DialogEvent_Pacifist_FirstIntro02", "Hé, haver! Ezek a srácok ma reggel... É só videojogos... Música alta... Sem maneiras..." },
        { "DialogEvent_Pacifist_FirstIntro03", "De az biztos, hogy az életed... Indelicadeza, vou presumir que sejas parente daqueles vigaristas emparelhados." },
        { "DialogEvent_Pacifist_FirstIntro04", "A megállapodás, amit Frankkel kötöttem, nagyon egyszerű volt. Ő fizetett, én pedig nem adtam neki egy kis pénzt. Lehet, hogy csak egy kicsit nagyobbak, de azt hiszem, sok embernek van már a kezében." },
        { "DialogEvent_Pacifist_FirstIntro05", "Tudja, a kocsi ára alacsony, és nekem van egy csomó kajám. Az én bokám, ha jól tudom, de ez nem érdekel." },
        { "DialogEvent_Pacifist_FirstIntro06", "Nem akarom, hogy ezt a pénzt adják neked, de mostanra már a helyi, finom, helyi, újra termesztett zöldségekkel is meg tudnád csinálni." },
        { "DialogEvent_Pacifist_FirstIntro07", "Aliás, até melhoro a proposta! Cada vez que me pagares a renda, crio um portal que te levará a outra das minhas belas propriedades." },
        { "DialogEvent_Pacifist_FirstIntro08", "És ne kérdezzétek, hogyan szereztem ennyi jó tulajdonságot, csak annyit mondok, hogy a sok szarsággal megismertem néhány trükköt az életem során." },
        { "DialogEvent_Pacifist_FirstIntro09", "Portanto, vou aceitar gentilmente... [X1] [EVENTITEM1], [X2] [EVENTITEM2] e [X3] [EVENTITEM3] ...a földön, ezen a hétvégén. Várjatok csak!" },
        // Intro dialog
        { "DialogEvent_Pacifist_Intro01", "INVASOR, MAMA, NE CSINÁLD! Ah, ez csak a szerencsétlenek szeme..." },
        { "DialogEvent_Pacifist_Intro02", "És most, ha nem bánja, megnézem... [X1] [EVENTITEM1], [X2] [EVENTITEM2] e [X3] [EVENTITEM3] ...a hétvégi előadásra. Várjatok csak, kislányok!" },
        { "DialogEvent_Pacifist_DeliverNothing", "Ó, te jó ég, hol vannak a fiúk? [XENUMITEMSMISSING] Hol vannak azok, akiket én kértem? A bérleti díjat nem fizetik meg, ugye tudod?" },
        { "DialogEvent_Pacifist_DeliverProgress", "Jól van, jól van... Ez az! Nem, nem, nem, nem, nem, nem, nem, nem, nem. [XENUMITEMSMISSING] !" },
        { "DialogEvent_Pacifist_Success01", "Csak egy ideig tartott, de megegyeztünk! Ez egy nagyszerű portál, itt van!" },
        { "DialogEvent_Pacifist_Success02", "Tessék, menjünk, és nézzük meg, hogy van-e még egy kis súlyom. Nézzétek a másik oldalon! Hehehe." },
        
        // Boss Rush
        { "DialogEvent_BossRush_Start01", "Outra carta dos meus tios! Ez nagyon furcsa, úgy tűnik, már csináltam ilyet korábban is." },
        { "DialogEvent_BossRush_Start02", "Voltaire barátom, hallgass meg, hogy súlyos híreket hozol." },
        { "DialogEvent_BossRush_Start03", "Tudod, most olvastam a horoszkópomat, és olyan érzésem volt, mintha valami szörnyűség történne." },
        { "DialogEvent_BossRush_Start04", "Pelos vistos eram só gases, mas depois acabei de ler o horóscopo: grandes oportunidades financeiras com uma forte possibilidade da nossa família ser amaldiçoada." },
        { "DialogEvent_BossRush_Start05", "E normalmente ignoro estas parvoíces, mas acabei de receber uma carta de um príncipe da Transilvânia que precisa de uma contact bancária para depositar a sua riqueza, então temo que o resto desta profecia esteja prestes a tornar-se realidade." },
        { "DialogEvent_BossRush_Start06", "Por mais parvo que pareça, temo que o Frank de alguma forma tenha desencadeado uma maldição no tempo, rapaz. Csak azt hiszem, hogy ez a dolog megtörtént, amikor ezt a levelet írtuk." },
        { "DialogEvent_BossRush_Start07", "As maldiçőes de laços temporais podem alterar a própria realidade até que algum grande acontecimento seja finalizado, mas isso geralmente significa poderosas ameaças e perigos para superar." },
        { "DialogEvent_BossRush_Start08", "Nem tudjuk, mi lesz, de reméljük, hogy hamarosan itt leszel!\r\n- Beijinhos e abraços, os tios Frank e Stein" },
        { "DialogEvent_BossRush_Start09", "P.S.: Como estou prestes a herdar a riqueza daquele príncipe, mando-te todas as Pedras de Alma que tenho nesta carta. Muito em breve isso serão trocos para mim!" },
        
        // Events - Carnival
        { "Dialog_Carnival_Invited", "Hé, egy kis ünnepi konvoja! A partir dire deste momento, estás cordialmente convidado para desfrutar de momentos felizes na Feira do Caos. Encontra-nos através do portal mais próximo! Assinado, tio Igor'" },
        { "Dialog_Carnival_Boss", "O que são estas letras pequenas debaixo da caixa? Se este pequeno poema recitares, esta noite trará um prémio especial pelos ares! Assinado, tio Igor'" }
    };

    /// <summary>
    /// Looks up a key in DialogSentencesEN by substring and returns its third underscore-separated
    /// segment. It returns an empty string when the matched key has fewer than three segments. The
    /// argument is compared with the keys, never with the text values, so passing the displayed
    /// sentence itself fails to find a match. For example, "DialogTutorial02_06_FS" finds that same
    /// key and returns "FS", and "DialogTutorial01_04p_F" returns "F". Each call walks the keys
    /// linearly and splits a new string array, so the cost grows with the size of the table.
    /// </summary>
    public static string GetSpeakingCharacter(string dialogSentence)
    {
        // First throws InvalidOperationException when no key contains the argument. A null
        // argument makes string.Contains throw ArgumentNullException. An empty argument is
        // contained in every key, so the first key enumerated is used. Matching is by ordinal
        // substring, not equality, so a partial argument such as "DialogTutorial01_0" matches
        // several keys, and whichever the dictionary yields first decides the result. A complete
        // key such as "DialogTutorial01_01_V" is not contained in its "01p" counterpart, so full
        // keys resolve to themselves.
        string[] keyParts = DialogSentencesEN.Keys.First(x => x.Contains(dialogSentence)).Split("_");
        // Requires at least three segments before reading index 2. For example,
        // "DialogTutorial01_03_S" splits into ["DialogTutorial01", "03", "S"] with length 3 and
        // passes. "DialogTutorialFirstBoss_01" splits into ["DialogTutorialFirstBoss", "01"] with
        // length 2 and falls through to the empty result, so the method doesn't throw
        // IndexOutOfRangeException.
        if (keyParts.Length > 2)
        {
            // Only the third segment is returned, and anything after it is ignored.
            // "DialogEvent_Deliver_Default_Intro01" splits into four parts and yields "Default".
            // "DialogTutorialFirstBoss_05_NewLine" yields "NewLine". "Dialog_Carnival_Invited"
            // yields "Invited". "DialogTutorial05_02p_F" yields "F", because the "p" sits in the
            // second segment and doesn't shift the index.
            return keyParts[2];
        }
        // Returns an empty string rather than null for keys with only two segments, such as
        // "DialogAfterDracula_02" or "DialogReward_05". Callers can therefore compare or
        // concatenate the result without a null check, but they must treat "" as the result when
        // no third segment exists.
        return "";
    }
}
