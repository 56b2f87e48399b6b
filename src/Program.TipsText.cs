/*
 * Builds a fixed table of fifty multi-line glossary texts and a parallel array of booleans, one
 * per text, that starts all false. An entry's index is the key shared by both arrays. The texts
 * fall into runs by index: locations and civic bodies, then companies, then perception concepts
 * and game rules, then six character profiles, then after-game reflections. Three near-identical
 * helpers fill an int, string or bool array with one value while leaving a single chosen index
 * untouched. A separate hit test scales a rectangle by a factor and reports whether a cursor point
 * lies on or inside it.
 */
using System.Drawing.Text;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectSound;
using Microsoft.DirectX.AudioVideoPlayback;

namespace renvinix {
	public partial class Program {
		/// <summary>
		/// Allocates both arrays fresh on every call, so calling it again discards any flags set so
		/// far and resets them to false. It then fills indices 0 through 49 once each. Adding an
		/// entry means growing the size on the next line, since writing index 50 into a 50-element
		/// array throws IndexOutOfRangeException.
		/// </summary>
		private static void InitializeTipsText() {
			str_tips_text = new string[50];
			// Sized from the text array rather than from a literal, so the two lengths stay equal
			// and flag i always belongs to text i.
			flg_transit_tips = new bool[str_tips_text.Length];

			// Passing -1 as the skip index skips nothing, because loop indices start at 0. Every
			// flag becomes false, the same value a new bool array already holds.
			InitializeArrayFlg(flg_transit_tips, false, -1);

			// Each entry is one string that uses \n for line breaks: a title line, a blank line,
			// then body lines wrapped at a fixed width, sometimes mid-word. The run of trailing
			// spaces is part of the stored value, so any length or width measured on the string
			// includes it.
			str_tips_text[ 0] = "羽濑宫区域都市\n\n人口：36.5万人　面积：44k㎡\n由Area集团负责从开发到管理的企业都市。\n随着集团不断扩张，为紧密协作而设立的\n核心据点、展示技术实力的舞台，以及用\n于革新性技术开发的实验环境愈发不可或缺。\n作为将这些功能融为一体的事业，这座都\n市的开发由此推进。\n\n都市内汇聚了Area集团旗下众多重要企业\n的总部，且仅允许集团员工及其家属居住。\n\n这一带土地全归Area集团所有，从生命线\n到物流、娱乐，所有领域均由集团旗下企\n业独家运营。\n\n这里还作为新商品与新服务的研发、试用\n场所运作，各行业最尖端的技术随处可见。\n\n其中，在区域都市全域部署的C.I-系统，\n作为未来型都市的典范正备受世界瞩目。                                                                                                           ";
			str_tips_text[ 1] = "城来地区\n\n区域都市西侧一带的地区。\n中心地带为城来站。\n\n作为商业区，该地区人口仅占区域都市总\n人口的约四分之一。\n但在经济层面却压倒了其他区域，虽只是\n仅限Area集团企业的商业设施集合，却拥\n有世界屈指可数的经济规模。\n\n该地区依据区域都市计划从零设计开发，\n林立的高层建筑构成统一景观是其最大特\n征。\n\n为数不多的居住建筑也几乎全是高层公寓，\n自然融入了整座街区的设计之中。                                                ";
			str_tips_text[ 2] = "岩佐和地区\n\n区域都市东侧一带的地区。\n中心地带为岩佐和站。\n\n作为居住区，这里承载着都市的绝大多数\n人口。\n除部分零售店等商业设施外，几乎全部由\n住宅构成。\n\n与其他都市的居住区相比，这里的公寓等\n集合住宅比例极高，这是因为该地区也与\n城来地区一样，严格按照区域都市计划进\n行统一设计。\n\n优美的街景在都市外的Area集团员工中也\n颇受欢迎，希望调任至区域都市的人数逐\n年攀升。                               ";
			str_tips_text[ 3] = "山岳地带\n\n环绕区域都市东、南、北三面的指定禁止\n居住区域。\n\n在拥有该片土地的Area集团管辖下，严禁\n修建任何建筑物。\n表面上被划定为自然保护区。\n\n虽然有一部分道路穿过其中，但植被茂密\n之处居多，难以轻易潜入。\n\n由于该地带与新熊川共同合围了区域都市\n的内周，进出区域都市事实上只能通过安\n城大桥实现。                                          ";
			str_tips_text[ 4] = "新熊川\n\n将羽濑宫市东西一分为二的一级河流。\n\n此河以东即为区域都市。\n\n河道最窄处宽度也超过100米，但水流平\n缓、水深较浅，平时即便游泳横渡也并非\n不可能。\n\n羽濑宫市内横跨新熊川的桥梁原本有三座，\n但在区域都市动工后便立即拆除，并在羽\n濑宫市几乎正中心新建了安城大桥，因此\n如今仅此一桥。                                             ";
			str_tips_text[ 5] = "TRI-Tower（三棱塔）\n\n高度：250m　层数：地上50层、地下7层\n羽濑宫区域都市的象征性建筑。\n由三栋形状完全相同的办公大楼构成。\n三栋大楼均呈正三棱柱外形，各自三角形\n的一个顶点朝向三栋大楼的中心。\n\n三栋分别被称为C栋、I栋、E栋，依次由\nArea C.C社、Area IT社、Area E社负责\n管理与运营，其中IT社与E社亦将其登记\n为总部大楼。\n\n由于通过C.I-系统的功能使其被认知为由\n三栋构成的建筑群，不同位置的观察者看\n到的外观各异是其特点。\n\n若从C.I-系统的干涉领域外望去，便能看\n到被称为“中央塔”的一座黑色三棱柱，\n那才是它本来的姿态。                                       ";
			str_tips_text[ 6] = "安城大桥\n\n全长：244m\n连接羽濑宫市东西两岸的桥梁。\n采用2条铁道线与4条机动车道并排铺设的\n公铁两用桥结构。\n\n作为连接区域都市与外界极为重要且唯一\n的桥梁，当市内发生重大事件时，桥上也\n会设置大规模关卡。\n此外也有传闻称，Area集团为防止企业机\n密外泄，在桥的出入口部署了监控系统。\n\n区域都市的开发，正是随着这座大桥的竣\n工而正式启动的。                                          ";
			str_tips_text[ 7] = "城来站\n\n位于城来地区中心地带的Area Rail羽濑\n宫线车站。\n在羽濑宫市的铁路车站中客流量最大。\n\n乘客多为前往集中在城来地区的Area集团\n企业上班的通勤族。\n不过由于它也是距离TRI-Tower最近的车\n站，前来观光的游客亦不在少数。\n\n车站拥有庞大的站前大楼，内部入驻了各\n种商业设施以及Area铁路的总部。        ";
			str_tips_text[ 8] = "兼内站\n\n位于城来地区与岩佐和地区交界处的Area\nRail羽濑宫线车站。\n\n地处商业设施规模较小、面向低收入人群\n的集合住宅林立的区域，来自都市外的乘\n客极少。\n\n因此，其客流量在区域都市内的三座车站\n中位居末位。\n\n周边多为市民议会议事堂、图书馆、生活\n管理局等扎根于市民日常生活的设施。               ";
			str_tips_text[ 9] = "岩佐和站\n\n位于岩佐和地区中心地带的Area Rail羽\n濑宫线车站。\n\n作为居住区的交通枢纽，为众多区域都市\n居民所使用。\n毗邻大型商业设施area-s与游乐园，是观\n光客进出最为频繁的场所。                        ";
			str_tips_text[10] = "Area Rail 羽濑宫线\n\n东西向横贯区域都市的铁道路线。\n由Area铁路负责经营。\n\n随着区域都市动工而同步开通的新建路线，\n目前共设6站。\n从起点的岩佐和站经兼内站至城来站均位\n于区域都市内，随后跨越安城大桥，经由\n桥头的羽濑宫站延伸至羽濑宫市外。\n路线未来仍计划继续扩建。\n\n在羽濑宫站从新熊线换乘前来区域都市的\n乘客众多；而在商业区完善的区域都市内，\n居民似乎很少会乘车前往都市之外。                                                          ";
			str_tips_text[11] = "Area企业高中\n\nArea集团经营的市立高中。\n区域都市内设有企业第一高中与企业第二\n高中两所学校。\n\n由于都市内仅有两所高中，且拥有直升至\nAREA企业大学的保送制度，因此人气极高，\n作为名门难考校而闻名。\n\n不过，入学金相当高昂。\n区域都市居民可通过奖学金制度免除大部\n分费用，因此学生绝大多数为本地居民。                               ";
			str_tips_text[12] = "Area企业大学\n\nArea集团经营的教育机构与综合研究机构，\n旨在培养人才并推进技术研发。\n\n其特点在于设有丰富且注重实战的专业课\n程，以培养能在Area集团各企业中成为即\n战力的人才。\n\n凭借高水准的教学质量与极高的Area集团\n录用率，该校成为国内竞争最激烈的大学\n之一。由数栋高层大楼构成的独特校舍也\n在都市内外备受青睐。\n\n与高中一样，来自都市外的学生需要缴纳\n高额的入学金。                                     ";
			str_tips_text[13] = "市民议会议事堂\n\n位于兼内站正前方，用于举行市民议会议\n事的设施。\n\n除议事厅外，内部还设有企业院与市民院\n的议员办公室及会议室等。\n\n可谓区域都市的政治中心。      ";
			str_tips_text[14] = "area-s 羽濑宫中心\n\n高度：70m　层数：地上12层、地下2层\n综合超市连锁品牌area-s的门店。\n以旗下门店而言规模空前，是一座超大型\n购物中心大楼。\n\n除地下停车场及11、12层的餐饮楼层外，\n其余所有楼层均为购物区，商品品类与陈\n列完全不同于普通综合超市。\n此外，集团企业在区域都市研发的未公开\n商品也会在此试销，可谓名副其实引领时\n代的商业布局。\n\n最大优势在于低价销售Area集团相关商品，\n也承担着吸引都市外大量顾客的观光职能。\n\n与岩佐和站相邻，常作为区域都市东端的\n巨型建筑，与西端的TRI-Tower并称为两\n大地标。                                                                                      ";
			str_tips_text[15] = "市民议会\n\n为保护区域都市市民生活免受企业权益侵\n害，与都市动工同步设立的议会。\n“市民议会”一名并非指由市民组成的议\n会，而是意为“为了市民的议会”。\n\n鉴于区域都市仅由Area集团相关人员居住\n这一企业都市特性，公司上下级关系或都\n市实验极易影响市民生活，因此必须设立\n足以抗衡企业庞大权力的机构。\n\n于是Area集团设立了以市民代表为核心力\n量的议会，赋予其规范企业活动的权限，\n借此遏制企业内部权力向市民生活渗透，\n并禁止推进可能波及市民生活圈的项目。\n\n议会实行两院制，由选举产生的16人加上\n5名羽濑宫市议会议员组成的“市民院”，\n以及由5名主要企业负责人组成的“企业\n院”构成，且市民院的决议拥有优先权。                                                                                                 ";
			str_tips_text[16] = "市民院\n\n构成市民议会两院之一的一翼。\n为将居民的声音反映到区域都市运营中，\n对企业方拥有强有力的发言权。\n\n此外，作为羽濑宫市的一个区域，院内亦\n包含市议会议员，对市政也具有一定影响\n力。\n\n议员选举与羽濑宫市议会选举同步，每4\n年举行一次。\n\n议员定员为21名。                     ";
			str_tips_text[17] = "企业院\n\n由AREA社、Area都市设计社、Area IT社、\nArea E社、Area C.C社共5家公司负责区\n域都市项目的5名负责人组成的市民议会\n一院。\n\n对市民院的决议拥有否决权，但效力并不\n算强。\n\n同时，它也作为共享需对居民保密之计划、\n并讨论其可行性的场所发挥作用。\n\n因涉及各家公司的利益纠葛，内部冲突始\n终不断。                                 ";
			str_tips_text[18] = "规制局\n\n表面上并不为外人所知的企业院直辖组织。\n\n负责对在区域都市内秘密推进、不为市民\n所知的项目施加规制的机构。\n\n其主要任务是处理市民院无法介入的、深\n度涉及企业运营的事业，以及掩盖无法公\n之于众的事件等。\n\n局内亦设有专门应对UR问题的部门。                    ";
			// Indices 19 through 25 describe companies, starting with the one that runs city
			// services.
			str_tips_text[19] = "Area生命线\n\n为管理市民生活所需的都市机能，与区域\n都市动工同步设立的公司。\n\n全面负责除铁道外的交通、能源、供水、\n安保等相关设施及其使用的管理工作。\n\n作为市民议会直属的下级组织，遵循议会\n方针，以居民安全而非企业利润为最高优\n先级开展运营。\n\n员工大半为集团内其他企业外派人员，这\n在Area集团中十分罕见。\n\n总部毗邻市民议会议事堂，又称生活管理\n局。\n\n顺带一提，区域都市几乎不依赖外部公共\n机构，绝大多数都市机能均在自有体系内\n消化，被允许在市内活动的外部机构仅限\n警察、消防等极少数部门。                                                                                   ";
			str_tips_text[20] = "Area城市建设\n\n通称：Area C.C社\nArea集团三大企业之一。\n拥有世界一流技术实力的综合建筑企业。\n\n公司率先将日渐普及的AR技术融入建筑领\n域，迅速占领全球市场，成长为庞大企业。\n\n不仅拥有席卷业界的革新构想力，在设计\n与施工的高速化技术方面也突飞猛进，在\n确保安全性的前提下，于惊人的短时间内\n建成了无数巨型建筑。\n\n原名为Area建设，近年来因承接整座都市\n设计与翻修的业务增多，遂更名为意为“\n都市建设”的现名。\n\n为统筹整个区域都市的建设，在TRI-Tow\ner拥有一栋作为大型事务所的大楼，但总\n部另设于他处。                                                                                 ";
			str_tips_text[21] = "Area IT解决方案\n\n通称：Area IT社\nArea集团三大企业之一。\n主要从事信息技术相关系统开发的企业。\n\n随着集团企业开发的软件与硬件逐渐普及，\n最近10年来业绩急剧攀升。\n\n以AREA产品为核心开展业务，凭借集团企\n业的多样性与紧密协作，其应对各类需求\n的综合能力在业内备受好评。\n\n随着TRI-Tower竣工，公司购入其中一栋\n并将总部大楼迁至此地。                                                ";
			str_tips_text[22] = "Area电子\n\n通称：Area E社\nArea集团三大企业之一。\n研发领域极为广泛的电子电器制造商。\n\n尤其在信息设备方面拥有世界顶级的品牌\n号召力，从个人电脑到企业级服务器，在\n众多产品线上不断扩大市场份额。\n\n顺带一提，区域都市内使用的电子设备有\n99%以上均为AREA E社制造。\n\n与Area城市建设一同在集团黎明期奠定基\n业的老牌企业，将TRI-Tower的其中一栋\n作为总部。                                      ";
			str_tips_text[23] = "Area城市设计\n\n通称：Area C.D社 / 都市设计社\n负责研发并运营C.I-系统的企业。\n\n由于从不公开C.I-系统的原理，也从未公\n开过企业宗旨等任何信息，一切都被谜团\n所笼罩。\n\n不过，该公司与AREA社联系紧密，在集团\n内部拥有极大权限。\n\n其前身是AREA社的一个部门，区域都市动\n工之初，办公室设在尚未建成的TRI-Tow\ner（中央塔）内。\n\n随着TRI-Tower竣工，公司正式独立设立，\n并在城来地区建起了总部大楼。                          ";
			str_tips_text[24] = "Area铁路\n\n伴随区域都市项目而新设的铁路公司。\n负责经营Area Rail羽濑宫线。\n\n羽濑宫线在区域都市内的客流并不算多，\n但因重视居民生活而未曾抬高票价或削减\n班次，公司持续处于亏损状态。\n\n不过，作为支撑区域都市不可或缺的企业，\n公司在AREA社的支持下，正着手推进羽\n濑宫线扩建及新路线开拓等业务，力求扭\n亏为盈。                                                          ";
			str_tips_text[25] = "AREA社\n\nArea集团的盟主。\n起初是一家从事IT技术研发的企业，随着\n发展壮大逐步涉足各行各业，最终跃升为\n在IT、建设、电子工业三大领域均拥有世\n界顶尖技术实力的大型财团。\n\n此后，公司以设立分管三大核心领域的三\n家子公司为契机，通过不断扩充集团企业，\n进一步拓宽了业务版图与品牌影响力。\n\n总部并未设在区域都市内，仅在TRI-Tow\ner C栋高层设有区域都市项目办公室。\n\n不过，公司在市民议会企业院中占有一席，\n对区域都市的决策拥有举足轻重的话语权。                                                      ";
			// Indices 26 through 38 cover the perception system, the concepts behind it and the
			// rules of the selection game, rather than places or companies.
			str_tips_text[26] = "C.I-系统\n\n在区域都市全境范围内，存在一种作用于\n人类悟性的机制，被称为范畴干涉系统（\nC.I-系统 / CIS）。\n\n所谓C.I-系统，即是干涉人类的悟性（尤\n其是基于范畴所做的判断），从而改变对\n象者对现象体认知的系统。\n\n借此可任意覆写感性领域，无需物理干涉\n便能引发各种现象。                                                     ";
			str_tips_text[27] = "感性与悟性\n\n人类的认知通过“感性”与“悟性”两大\n机制的协同运作得以实现。\n\n感性，是指通过感觉器官收集信息的机制。\n悟性，是指通过处理来自感性的信息从而\n作出判断的机制。\n\n此处所说的判断，泛指对形状、颜色等的\n一切认知。\n人类的大脑正是通过这种“判断”，在脑\n内构筑起名为感性领域的世界，以此来理\n解万物。                         ";
			str_tips_text[28] = "感性领域与可想领域\n\n世界分为两种。\n\n一种称为“感性领域”。\n这是悟性根据感性接收到的信息所构筑的\n世界，分别独立存在于每个人的头脑之中。\n\n另一种称为“可想领域”。\n这是指独立于人类认知而存在的“物自体”\n的世界；感性从这个世界获取信息，悟性\n据此生成判断，进而形塑出感性领域。\n\n存在于感性领域中的一切事物，皆称为现\n象体。\n\n由于这是人类在脑海中构筑出的影像，即\n便是同一事物，不同个体所构筑的影像也\n各不相同。\n\n存在于可想领域中的一切事物，皆称为可\n想体。\n\n由于它与人类的认知无关，因此唯独存在\n着唯一的实体。                                                                                  ";
			// The figure of 81 in this text is 3×3×3×3: four categories with three types each.
			// Entries 30 and 31 repeat the same count, so the texts must change together.
			str_tips_text[29] = "范畴（决定判断形式的型）\n\n一切判断都拥有四种型。\n其一，决定判断之“量”的型。\n其二，决定判断之“质”的型。\n其三，决定判断之“关系”的型。\n其四，决定判断之“模态”的型。\n\n此外，每种型又各有三种分类，它们的组\n合便决定了判断的形式。\n\n量：单一型 / 多数型 / 总体型\n质：实在型 / 否定型 / 限制型\n关系：实体型 / 因果型 / 交互型\n模态：可能型 / 现实型 / 必然型\n\n由此，判断的形式共有3的4次方、即81种。\n\n人类的认知，正是由悟性利用这些范畴，\n将感性获取的信息套入既定形式并作出判\n断，从而形成。                            ";
			str_tips_text[30] = "UR\n\n“Understanding Right”的缩写。\n直译即为“悟性权限”。\n\n它是C.I-系统的部分功能使用权限，能够\n将使用者生成的任意判断植入整个区域都\n市。\n\n被赋予UR的人被称为“行使者”，由都市\n设计社负责选拔。\n\n每人同时最多持有1个UR，且同一UR同一\n时间仅出借给1人。\n\n使用UR被称为“行使”，C.I-系统响应行\n使而实施干涉则被称为“展开干涉”。\n\n能够认知此事的只有行使者本人，行使者\n以外的人甚至连相关词汇都无法听见。                                                       ";
			str_tips_text[31] = "干涉判断的形式\n\n行使UR时，行使者为传达给C.I-系统而\n生成的判断称为“干涉判断”。\n\n干涉判断因UR而异，必须与分配给该UR\n的判断形式相一致。\n\nUR的总数与判断形式的种类相同，仅存在\n81个，不存在能以同一形式生成干涉判断\n的两个UR。\n\n未遵守形式的干涉判断无法展开。                                                   ";
			str_tips_text[32] = "干涉判断的制约\n\n通过行使UR来展开干涉时，除形式之外，\n还必须遵守4项制约。\n\n制约按每个范畴各设1项，因此1个UR对应\n4项制约。\n\n未遵守制约的干涉判断无法展开。\n\n此外，包含“总体型”与“实在型”组合\n的形式被认为较易满足制约，能够实现强\n力的行使。\n\n具备这一特征的UR共计9个，被称为“判\n定者特权”；被出借该权限的行使者在被\n召集参加I.游戏时，将被赋予判定者的角\n色。                                                ";
			str_tips_text[33] = "行使者的失权条件\n\n失去UR被称为“失权”。\n\n根据UR的行使者规定，满足以下任一及以\n上条件的行使者即告失权：\n\n·离开C.I-系统的干涉范围之外。\n　（离开区域都市。）\n\n·意识中断状态持续24小时以上。\n\n·在I.游戏中败北或被判失格。\n\n此外，一旦失权的行使者，绝不会再次获\n得UR的出借。                             ";
			str_tips_text[34] = "模仿游戏（简称：I.游戏）\n\n行使者的选拔试验。\n每2年举办一次，3场游戏同时并行推进。\n\n在3名现役行使者中混入2名行使者候补，\n考验1名判定役能否准确识破每个人的身\n份。\n\n为期11天。\n在历经20次TM后，于第11天进行判定，由\n判定役推测并回答各参与者的身份。\n\n根据判定结果，失权者与得以继续担任行\n使者之人将会发生更替；由于6人全员皆\n有失权的可能，绝大多数情况下都会演交\n锋不断的欺诈对局。                               ";
			str_tips_text[35] = "现行行使者\n\nI.游戏的角色之一，即现役行使者。\n从原本便是行使者的人中随机选出3人。\n\n胜利条件是在判定中被判定为现行行使者。\n\n此外，在满足胜利条件的同时若判定者败\n北，则达成名为“大胜利”的特殊胜利。\n\n胜利即可继续持有此前被出借的UR。\n\n大胜利则需交还原UR，改为获授原本出借\n给判定者的“判定者特权”。\n\n一旦败北即告失权。                                                       ";
			str_tips_text[36] = "模仿行使者\n\nI.游戏的角色之一，即行使者候补。\n从从未获授过UR的区域都市居民中随机选\n出2人。\n\n被选中的居民在游戏期间将获授最多只能\n行使5次的UR。\n若将这5次用尽则立即失格。\n\n胜利条件是在判定中被判定为现行行使者。\n\n胜利后即可无限制地继续使用所持有的UR，\n成为正式的行使者。\n\n一旦败北即告失权。                                                   ";
			str_tips_text[37] = "判定者\n\nI.游戏的角色之一，负责进行判定。\n从获授“判定者特权”的行使者中随机选\n出1人。\n\n判定时，需对除自己外的5名参与者逐一\n推测并回答其究竟是现行行使者还是模仿\n行使者。\n\n胜利条件是判定的准确率达到51%及以上。\n\n胜利没有任何额外奖励。\n\n一旦败北即告失权。\n\n此外，若判定者在判定前便已失格，则判\n定改由其余全部存活参与者通过多数表决\n进行。\n\n依“现行行使者”得票数决定胜负。                                    ";
			// The numbers here agree with each other. Choosing 3 of 6 participants gives
			// 6·5·4/(3·2·1) = 20 meetings, and each participant sits in 5·4/2 = 10 of them.
			str_tips_text[38] = "文本会议（简称：TM）\n\n在I.游戏期间共举行20次的参与者内部会\n议。\n每天召开2次，分别在10点与22点举行。\n\n每次召集3人，在指定的网页聊天室内进\n行对话。\n\n参与者在首次参加时会获得代号，这也是\n自动向其他参与者公开的唯一信息。\n\n每人共计参加10次。\n从6名参与者中选出3人的全部20种组合均\n会实施一次。\n\n若明明收到召集却未在开始时刻进入聊天\n室，将在当场被判失格。\n\n失格者的信息在失格确定的瞬间会通知全\n体其他参与者，公开失格者的代号与真实\n身份。                                                                         ";
			// Indices 39 through 44 are character profiles, and each one ends with a bracketed
			// code-name line.
			str_tips_text[39] = "礼堂 夕端\n\n为了寻找下落不明的姐姐礼堂栀子香，此\n番决定在区域都市开始独居的高中二年级\n生。\n\n凭借曾任Area集团干部的父亲的人脉参加\n了I.游戏。\n身份为模仿行使者。\n\n母亲在4年前于区域都市去世。\n与姐姐及父亲的关系也并不融洽，家庭关\n系中笼罩着阴影。\n\n性格总体上还算坦率。\n但一旦定下目标便十分固执，也有着相当\n逞强的一面。\n\n代号为[黄]。                                            ";
			str_tips_text[40] = "四斗矢 怜\n\n拥有6年行使者资历的女高中生，16岁。\n作为现行行使者被召集参加本次I.游戏。\n\n与同为长期UR持有者的同伴们组成了名为\n『四斗矢组』的派系，并计划在I.游戏中\n携手应对。\n\n受“离开区域都市即失权”这一行使者规\n定影响，与母亲关系恶化，正为此苦恼。\n\n原本意志坚定且有些爱管闲事，但因四斗\n矢组成员多为年长者，她反而常常处于被\n照顾、依赖他人的一方。\n\n代号为[青]。                                   ";
			str_tips_text[41] = "名仓 篝\n\n在Area IT担任部长职务的44岁男性。\n担任行使者约两年半，作为现行行使者被\n召集参加本次I.游戏。\n\n自区域都市动工伊始便参与开发，是在整\n个集团内部都备受认可的优秀人物。\n\n他将都市设计社的存在视为区域都市的祸\n害，并将瓦解C.I-系统与解散都市设计社\n定为长期目标。\n\n虽是个重情重义的自信派，但2年前与妻\n子离婚，并认为原因全在自己，对此深感\n悔恨。\n\n代号为[绿]。                                              ";
			str_tips_text[42] = "六角 秋燕\n\n企业大学经营学部教授，30岁。\n拥有判定者特权的知名行使者。\n本次I.游戏作为判定者参与。\n\n虽以讲授经营心理学类课程为主，但专业\n涵盖整个心理学领域。\n将解开人类意识的真相作为毕生目标。\n\n作为行使者，其行使的规模与频率出类拔\n萃，备受其他行使者瞩目。\n\n以自我为中心、喜怒无常。\n极度渴求刺激。\n\n代号为[赤]。                                      ";
			str_tips_text[43] = "鸟足 时雨\n\n企业大学二年级的才俊。\n作为模仿行使者从居民中被随机选中，参\n加本次I.游戏。\n\n4年前因身为Area集团干部的父亲之意而\n搬迁至区域都市。\n\n受此事影响，他对强行决定自己人生道路\n的父亲以及区域都市心生厌恶，一心只想\n尽早离开这座城市。\n\n虽强迫自己表现得温和有礼，但内心实则\n理性而冷静。\n\n代号为[橙]。                                                  ";
			str_tips_text[44] = "金濑 堇\n\n规制局探员，24岁。\n隶属于专门处理UR问题的部门——UR特务\n课。\n\n规制局本应是守护居民的组织，如今却几\n乎只为企业从事掩盖真相的活动，对此她\n深感违和，因而频频与上司发生冲突。\n\n本次作为现行行使者参加I.游戏。\n由UR特务课的成员担任她的后援。\n\n极度直率重感情。\n明明自认面无表情，却很容易被人从脸上\n读出情绪，这令她颇为烦恼。\n\n代号为[紫]。                                ";
			// From here to the end, entries have no title line followed by a blank line. Indices
			// 45 through 48 reflect on one outcome each, and 49 is a closing piece.
			str_tips_text[45] = "夕端被规制局逼入失格境地，时雨仿佛追\n随他一般走出都市之外，I.游戏就此落下\n帷幕。\n\n夕端失格的原因，或许在于他必须独自一\n人决定鸟足家的下一个藏身之处。\n\n离开鸟足家的前一天，夕端拒绝了堤的邀\n请。\n从当时的情况判断，堤原本应是打算带夕\n端前往游乐园。\n\n那一天，游乐园里有怜和堇等许多行使者。\n若当时向她们求助，结局或许会截然不同。\n\n夕端为何连听都不听便拒绝了堤呢。\n恐怕是因为当天早上从秋燕口中听闻了姐\n姐死讯的可能性，内心遭受了巨大冲击。\n\n然而，夕端自己理应也察觉到了死亡的可\n能性。\n问题在于，他没能真正去面对那种可能。\n\n若博士能提前提供一些促使他正视姐姐一\n事的信息，结果或许就会有所不同。                                                                                                       ";
			str_tips_text[46] = "秋燕要求两名模仿行使者主动失格，而夕\n端与时雨回应了她的要求，I.游戏就此落\n下帷幕。\n\n秋燕在最后抛出一句近乎破罐破摔的话，\n回绝了夕端的提议。\n但这对于她而言，真的是最好的选择吗。\n\n秋燕与礼堂栀子香之间无疑发生过什么。\n而她将那件事与浦门日向的遭遇简单粗暴\n地联系在了一起。\n\n以秋燕平日冷静的作风来看，这显然是违\n和感极强的举动。\n\n譬如，若当时她能拥有足以冷静下来的时\n间与契机，又会如何呢。\n恐怕不会走向同样的结果吧。\n\n博士原本也有手段提前让秋燕去思考栀子\n香的事。\n不仅是夕端，原本也完全可以让秋燕与其\n他参与者共同谈论栀子香吧。\n\n若真那样做了，对秋燕而言是否能迎来更\n好的结果，这不得而知。\n\n只是，必定能看见另一种结局吧。                                                                                        ";
			str_tips_text[47] = "崩溃，正是从篝的混乱开始的。\n\n他的精神状态显然不足以参与本次行动，\n也未能与其他参与者之间建立起信赖关系。\n\n在这种状态下，根本无从指望成功。\n\n篝无法接受真相，再一次选择了逃避。\n\n若说问题出在哪里，首先便在于此；而能\n改变这一点的，除了掌握全部局势的博士\n之外，别无他人。\n\n那么，究竟该如何是好呢。\n\n篝固然应当更深入地思考美由的死因。\n但仅凭这一点，或许仍难以让他真正接受\n真相。\n\n若能不仅局限于篝的主观信息，而是结合\n多角度的情报去思考，岂不是能更客观地\n查明真相吗。\n\n在本次的参与者之中，不乏可能掌握着与\n美由死因相关情报的人。\n\n更早地考虑与他们接触，对篝而言难道会\n是徒劳吗。                                                                                                             ";
			str_tips_text[48] = "若是怜能将危机传达给其他参与者的话。\n让人不禁会这样去想。\n\n怜当时能做的事情，真的什么都没有吗。\n诚然，父母被挟持为人质，身体也因空的\nUR而被夺去了自由。\n\n但至少，思索是否还有其他办法，这一点\n她理应是能做到的。\n\n若只是归咎于处境，以“无可奈何”来放\n弃，那便与I.游戏刚开始时的她没有任何\n区别。\n\n在接触其他参与者的想法后，怜心中理应\n也收获了某些东西。\n\n若她能想起那件事，局势或许就会发生改\n变。\n\n在那个据点里，怜原本是孤独的。\n昔日的同伴——\n日向失去了UR，桐梧与空背叛了她的心意。\n\n然而，怜如今已经有了新的同伴。\n只要她能再稍微多信任他们一点。\n只要她能再多与他们交谈几句。\n\n那无疑会成为她回想起一切的契机。                                                                         ";
			str_tips_text[49] = "不站在边缘上，有些事便永远无法明白。\n\n那是，个体与集体的边缘。\n那是，感性领域与可想领域的边缘。\n那是，我与关系性的边缘。\n\n站在那里，便意味着不得不去面对。\n\n不去面对，有些事便永远无法明白。\n\n那或许是自己的心意。\n那或许是对方的真意。\n那或许是我们所在之世界的事。\n\n6人并没有成就什么伟业。\n只是，明白了而已。\n\n然而，正是这份理解的积累、\n正是这份判断的堆叠，构筑起了世界。\n\n从今天起，去改变他们的世界吧。\n\n正如在那间粉刷成白色的房间里。\n博士的判断不断堆叠，最终改变了结局那\n般。                                    ";
		}

		/// <summary>
		/// Sets every element of i to dat except index dummy_num, which keeps its previous value.
		/// Example: a four-element array with dat 7 and dummy_num 2 becomes {7, 7, unchanged, 7}. A
		/// dummy_num outside 0..Length-1, such as -1, skips nothing. An empty array is left as it
		/// is, and a null array throws NullReferenceException when Length is read.
		/// </summary>
		private static void InitializeArrayInt(int[] i, int dat, int dummy_num = -1) {
			for (int l = 0; l < i.Length; l++) {
				if (l == dummy_num) continue;
				i[l] = dat;
			}
		}
		

		/// <summary>
		/// Same loop as InitializeArrayInt, applied to strings. With a null dat, every element
		/// except the skipped one becomes null. One string reference is stored in each slot, which
		/// is harmless because strings are immutable.
		/// </summary>
		private static void InitializeArrayStr(string[] s, string dat, int dummy_num = -1) {
			for (int l = 0; l < s.Length; l++) {
				if (l == dummy_num) continue;
				s[l] = dat;
			}
		}
		

		/// <summary>
		/// Same rule for bool arrays. InitializeTipsText calls it with -1, so no flag is skipped.
		/// </summary>
		private static void InitializeArrayFlg(bool[] f, bool dat, int dummy_num = -1) {
			for (int l = 0; l < f.Length; l++) {
				if (l == dummy_num) continue;
				f[l] = dat;
			}
		}
		
		/// <summary>
		/// Returns true when (cur_x, cur_y) lies on or inside the rectangle after x, y, width and
		/// height are each multiplied by calc and truncated toward zero. The cursor itself is not
		/// scaled, so it must already be in scaled coordinates. Example: x 100, y 50, w 200, h 40
		/// and calc 1.5 give 150, 75, 300 and 60. The test then passes for 150 ≤ cur_x ≤ 450 and 75
		/// ≤ cur_y ≤ 135.
		/// </summary>
		private static bool CheckCursorInsideRange (int cur_x, int cur_y, int range_on_x, int range_on_y, int range_on_w, int range_on_h, double calc) {
			bool result = false;
			bool temp_land = false;

			// Scaling and the test run only when both x and y are greater than zero. A rectangle
			// at x 0, at y 0 or at a negative position returns false for every cursor. The single
			// & evaluates both sides, which changes nothing here because neither operand has side
			// effects.
			if (range_on_x > 0 & range_on_y > 0) {
				// The cast truncates, so fractions are lost: x 101 at calc 1.5 is 151.5 and
				// becomes 151. Each value is truncated separately, so with x 101 and w 101 the
				// right edge is 151 + 151 = 302, whereas scaling the sum 202 would give 303.
				range_on_x = (int)(range_on_x * calc);
				range_on_y = (int)(range_on_y * calc);
				range_on_w = (int)(range_on_w * calc);
				range_on_h = (int)(range_on_h * calc);

				// Comparisons use >= and <=, so both edges count as inside, and a zero-width area
				// still matches points on its line. A negative scaled width or height leaves no
				// point inside.
				if (cur_x >= range_on_x & cur_x <= range_on_x + range_on_w & cur_y >= range_on_y & cur_y <= range_on_y + range_on_h) temp_land = true; else temp_land = false;
			} else temp_land = false;

			result = temp_land;
			return result;
		}	
	}
}
