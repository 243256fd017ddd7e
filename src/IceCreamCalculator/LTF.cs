/*
 * Supplies named strings through one static class with no fields, so nothing is stored between
 * reads and no call order is needed. Most properties take the string returned by a method on
 * baa.bgt and hand it to the private helper T. T returns whatever Translator.GetString gives back
 * for that string. A later group hands T fixed English literals instead. A smaller set returns
 * literals directly without going through T: separators, chart series names, a pair of file names
 * and a CSV file mask. Each read repeats the whole call chain.
 */
using System;
using System.Text;

namespace IceCreamCalculator
{
    /// <summary>
    /// Because the class is static, callers use members as LTF.Name with no instance to create or
    /// share. Results depend only on what baa.bgt and Translator return at the moment of the read.
    /// </summary>
    public static class LTF
    {
        /// <summary>
        /// The getter runs again on every read. Reading ServingTemp twice calls baa.bgt.JB() twice
        /// and Translator.GetString twice. A caller that keeps the returned string holds the value
        /// from the read it came from.
        /// </summary>
        public static string ServingTemp
        {
            get
            {
                return T(baa.bgt.JB());
            }
        }
        /// <summary>
        /// PODcharge and PODwater further down pass their own English literals to T rather than
        /// calling baa.bgt, so changing the method used here does not affect them.
        /// </summary>
        public static string POD
        {
            get
            {
                return T(baa.bgt.Hk());
            }
        }
        public static string Makes
        {
            get
            {
                return T(baa.bgt.aky());
            }
        }
        public static string SaveChangesQ
        {
            get
            {
                return T(baa.bgt.akZ());
            }
        }
        public static string CanNotConnectToServer
        {
            get
            {
                return T(baa.bgt.akz());
            }
        }
        public static string CouldNotDownloadLatestVersion
        {
            get
            {
                return T(baa.bgt.aLA());
            }
        }
        public static string PressPreviewFirst
        {
            get
            {
                return T(baa.bgt.aLa());
            }
        }
        /// <summary>
        /// NameAlreadyExists calls aLB and AlreadyExists calls aLb. Method names are
        /// case-sensitive, so these are two separate methods that differ only in the case of one
        /// letter.
        /// </summary>
        public static string NameAlreadyExists
        {
            get
            {
                return T(baa.bgt.aLB());
            }
        }
        public static string AlreadyExists
        {
            get
            {
                return T(baa.bgt.aLb());
            }
        }
        /// <summary>
        /// Chart, EditChart, AddChart and RemoveChart each call a different baa.bgt method. The
        /// chart-related strings can therefore be changed one at a time without affecting the
        /// others.
        /// </summary>
        public static string Chart
        {
            get
            {
                return T(baa.bgt.lK());
            }
        }
        public static string Name
        {
            get
            {
                return T(baa.bgt.DY());
            }
        }
        public static string Info
        {
            get
            {
                return T(baa.bgt.eV());
            }
        }
        /// <summary>
        /// YouCanNotModifyStandardIngredient and YouCanNotDeleteStandardIngredients further down
        /// use separate methods (aLC and aLh). Editing one message leaves the other as it was.
        /// </summary>
        public static string YouCanNotModifyStandardIngredient
        {
            get
            {
                return T(baa.bgt.aLC());
            }
        }
        public static string DoYouWantToMakeACopyQ
        {
            get
            {
                return T(baa.bgt.aLc());
            }
        }
        /// <summary>
        /// TotalSolids, TotalSolidsWater, TotalSolidsNotFat and TotalSolidsNotFatOrSugar each fetch
        /// through their own baa.bgt method. A caller switched from one name to another gets a
        /// different string, not a variant of the same one.
        /// </summary>
        public static string TotalSolids
        {
            get
            {
                return T(baa.bgt.ho());
            }
        }
        public static string DoYouWantToAddThisIngredientToTheDatabaseQ
        {
            get
            {
                return T(baa.bgt.aLD());
            }
        }
        public static string DoYouWantToUpdateTheDatabaseQ
        {
            get
            {
                return T(baa.bgt.aLd());
            }
        }
        public static string TotalWeightIs
        {
            get
            {
                return T(baa.bgt.aLE());
            }
        }
        public static string Ingredient
        {
            get
            {
                return T(baa.bgt.nd());
            }
        }
        public static string DoYouWantToReplaceItQ
        {
            get
            {
                return T(baa.bgt.aLe());
            }
        }
        public static string Replace
        {
            get
            {
                return T(baa.bgt.rP());
            }
        }
        public static string MergeDuplicateIngredientsQ
        {
            get
            {
                return T(baa.bgt.aLF());
            }
        }
        public static string YouCanNotDeleteAnItemInUse
        {
            get
            {
                return T(baa.bgt.aLf());
            }
        }
        public static string AreYouSureQ
        {
            get
            {
                return T(baa.bgt.aLG());
            }
        }
        public static string Delete
        {
            get
            {
                return T(baa.bgt.Vm());
            }
        }
        public static string UpdateNameQ
        {
            get
            {
                return T(baa.bgt.aLg());
            }
        }
        public static string NoMilkOrCreamFound
        {
            get
            {
                return T(baa.bgt.aLH());
            }
        }
        public static string YouCanNotDeleteStandardIngredients
        {
            get
            {
                return T(baa.bgt.aLh());
            }
        }
        public static string CategoryAlreadyExists
        {
            get
            {
                return T(baa.bgt.aLI());
            }
        }
        public static string YouMustDeleteAllIngredientsBeforeDeletingCategory
        {
            get
            {
                return T(baa.bgt.aLi());
            }
        }
        public static string DeleteCategory
        {
            get
            {
                return T(baa.bgt.aLJ());
            }
        }
        public static string PleaseEnterAuthorName
        {
            get
            {
                return T(baa.bgt.aLj());
            }
        }
        public static string IngredientAlreadyExists
        {
            get
            {
                return T(baa.bgt.aLK());
            }
        }
        public static string IngredientUsernameNoMatch
        {
            get
            {
                return T(baa.bgt.aLk());
            }
        }
        public static string IngredientIsNotInDatabase
        {
            get
            {
                return T(baa.bgt.aLL());
            }
        }
        public static string FileDoesNotExist
        {
            get
            {
                return T(baa.bgt.aLl());
            }
        }
        public static string IngredientsNotValidated
        {
            get
            {
                return T(baa.bgt.aLM());
            }
        }
        /// <summary>
        /// OK, Yes and No are fetched through T like any other member. Their text is whatever
        /// Translator.GetString returns for the baa.bgt result, not a fixed English word.
        /// </summary>
        public static string OK
        {
            get
            {
                return T(baa.bgt.cC());
            }
        }
        public static string Total
        {
            get
            {
                return T(baa.bgt.kp());
            }
        }
        public static string IngredientInfo
        {
            get
            {
                return T(baa.bgt.aLm());
            }
        }
        public static string YouMustENterARecipeName
        {
            get
            {
                return T(baa.bgt.aLN());
            }
        }
        public static string Weight
        {
            get
            {
                return T(baa.bgt.HJ());
            }
        }
        /// <summary>
        /// Wpr is used as it stands. Like its neighbours, its value comes only from baa.bgt.pL()
        /// passed through T.
        /// </summary>
        public static string Wpr
        {
            get
            {
                return T(baa.bgt.pL());
            }
        }
        public static string WWater
        {
            get
            {
                return T(baa.bgt.pm());
            }
        }
        public static string Category
        {
            get
            {
                return T(baa.bgt.hi());
            }
        }
        public static string ButterFat
        {
            get
            {
                return T(baa.bgt.rA());
            }
        }
        /// <summary>
        /// CocoaFat (aLn) and the later CacaoFat (hj) use different methods. The two spellings stay
        /// independent, so pointing a caller from one to the other can change the string it
        /// receives.
        /// </summary>
        public static string CocoaFat
        {
            get
            {
                return T(baa.bgt.aLn());
            }
        }
        public static string Fat
        {
            get
            {
                return T(baa.bgt.JY());
            }
        }
        /// <summary>
        /// TotalFat calls hK and Protein below calls hk. These differ only in letter case, so a
        /// one-letter slip while editing silently swaps which string is fetched.
        /// </summary>
        public static string TotalFat
        {
            get
            {
                return T(baa.bgt.hK());
            }
        }
        public static string Protein
        {
            get
            {
                return T(baa.bgt.hk());
            }
        }
        public static string Sugar
        {
            get
            {
                return T(baa.bgt.Hj());
            }
        }
        public static string Lactose
        {
            get
            {
                return T(baa.bgt.hl());
            }
        }
        /// <summary>
        /// TotalSugar, TotalSugarsLbl, TotalSugars, TotalSugarslabel and TotSugar2 call five
        /// different baa.bgt methods (aLO, aLP, hL, agx, afT). Choose the member by its method, not
        /// by how similar the names look.
        /// </summary>
        public static string TotalSugar
        {
            get
            {
                return T(baa.bgt.aLO());
            }
        }
        public static string MSNF
        {
            get
            {
                return T(baa.bgt.hM());
            }
        }
        public static string OtherSolids
        {
            get
            {
                return T(baa.bgt.hm());
            }
        }
        public static string CocoaSolids
        {
            get
            {
                return T(baa.bgt.hN());
            }
        }
        public static string Stabilizers
        {
            get
            {
                return T(baa.bgt.hn());
            }
        }
        public static string TSNF
        {
            get
            {
                return T(baa.bgt.IA());
            }
        }
        public static string TSNFS
        {
            get
            {
                return T(baa.bgt.afs());
            }
        }
        public static string Salt
        {
            get
            {
                return T(baa.bgt.hp());
            }
        }
        public static string Alcohol
        {
            get
            {
                return T(baa.bgt.hQ());
            }
        }
        public static string Water
        {
            get
            {
                return T(baa.bgt.hP());
            }
        }
        public static string FWater
        {
            get
            {
                return T(baa.bgt.aLo());
            }
        }
        /// <summary>
        /// KCAL, KJ, Energy, EnergyKJ and Energy100g are separate members with separate methods.
        /// None of them is built from another by concatenation or formatting here.
        /// </summary>
        public static string KCAL
        {
            get
            {
                return T(baa.bgt.pQ());
            }
        }
        public static string KJ
        {
            get
            {
                return T(baa.bgt.pq());
            }
        }
        public static string HF
        {
            get
            {
                return T(baa.bgt.hq());
            }
        }
        /// <summary>
        /// PACse is used as it stands. Its string comes from baa.bgt.rc() through T and has no link
        /// in this class to the other PAC members.
        /// </summary>
        public static string PACse
        {
            get
            {
                return T(baa.bgt.rc());
            }
        }
        public static string Cost
        {
            get
            {
                return T(baa.bgt.Ia());
            }
        }
        public static string Calcium
        {
            get
            {
                return T(baa.bgt.hy());
            }
        }
        public static string VitaminD
        {
            get
            {
                return T(baa.bgt.hY());
            }
        }
        public static string Galactose
        {
            get
            {
                return T(baa.bgt.IY());
            }
        }
        public static string Maltose
        {
            get
            {
                return T(baa.bgt.It());
            }
        }
        public static string Fructose
        {
            get
            {
                return T(baa.bgt.IX());
            }
        }
        public static string Sucrose
        {
            get
            {
                return T(baa.bgt.Ix());
            }
        }
        public static string AddedSugars
        {
            get
            {
                return T(baa.bgt.hW());
            }
        }
        public static string Density
        {
            get
            {
                return T(baa.bgt.hx());
            }
        }
        public static string GramPermL
        {
            get
            {
                return T(baa.bgt.hX());
            }
        }
        public static string Polyols
        {
            get
            {
                return T(baa.bgt.hw());
            }
        }
        public static string TotalSugarsLbl
        {
            get
            {
                return T(baa.bgt.aLP());
            }
        }
        public static string TotalSugars
        {
            get
            {
                return T(baa.bgt.hL());
            }
        }
        public static string Fiber
        {
            get
            {
                return T(baa.bgt.hv());
            }
        }
        public static string Carbohydrates
        {
            get
            {
                return T(baa.bgt.hV());
            }
        }
        public static string Sodium
        {
            get
            {
                return T(baa.bgt.hu());
            }
        }
        public static string Cholesterol
        {
            get
            {
                return T(baa.bgt.hU());
            }
        }
        public static string OtherFat
        {
            get
            {
                return T(baa.bgt.ht());
            }
        }
        public static string MilkFat
        {
            get
            {
                return T(baa.bgt.hJ());
            }
        }
        public static string TransFat
        {
            get
            {
                return T(baa.bgt.hT());
            }
        }
        public static string SaturatedFat
        {
            get
            {
                return T(baa.bgt.hs());
            }
        }
        public static string Energy
        {
            get
            {
                return T(baa.bgt.hS());
            }
        }
        public static string Modified
        {
            get
            {
                return T(baa.bgt.hr());
            }
        }
        public static string Verified
        {
            get
            {
                return T(baa.bgt.hR());
            }
        }
        public static string GUID
        {
            get
            {
                return T(baa.bgt.aLp());
            }
        }
        public static string DBID
        {
            get
            {
                return T(baa.bgt.hI());
            }
        }
        public static string UserName
        {
            get
            {
                return T(baa.bgt.oZ());
            }
        }
        public static string SubAmount
        {
            get
            {
                return T(baa.bgt.IB());
            }
        }
        /// <summary>
        /// PAC (HK), PACNormalized, PACtot, PACtotnormalized and PACPOD all go through baa.bgt.
        /// PACvalue1, PACcharge and PACwater near the end instead pass English literals to T, so
        /// the two groups change in different places.
        /// </summary>
        public static string PAC
        {
            get
            {
                return T(baa.bgt.HK());
            }
        }
        public static string Potassium
        {
            get
            {
                return T(baa.bgt.hz());
            }
        }
        public static string Iron
        {
            get
            {
                return T(baa.bgt.hZ());
            }
        }
        public static string MSNFWater
        {
            get
            {
                return T(baa.bgt.pC());
            }
        }
        public static string StabilizersWater
        {
            get
            {
                return T(baa.bgt.pD());
            }
        }
        public static string Customize
        {
            get
            {
                return T(baa.bgt.aLQ());
            }
        }
        /// <summary>
        /// Default is translated through T. SimpleCSVFileName near the end returns the literal
        /// "Default" directly, so the two can differ whenever Translator.GetString returns
        /// something other than that literal.
        /// </summary>
        public static string Default
        {
            get
            {
                return T(baa.bgt.gR());
            }
        }
        public static string EditPanel
        {
            get
            {
                return T(baa.bgt.aLq());
            }
        }
        public static string AddPanel
        {
            get
            {
                return T(baa.bgt.sV());
            }
        }
        public static string RemovePanel
        {
            get
            {
                return T(baa.bgt.aLR());
            }
        }
        public static string Clear
        {
            get
            {
                return T(baa.bgt.Ex());
            }
        }
        public static string AllIngredientsVerified
        {
            get
            {
                return T(baa.bgt.aLr());
            }
        }
        public static string SomeIngredientsNotVerified
        {
            get
            {
                return T(baa.bgt.aLS());
            }
        }
        public static string SystemNeedsRestart
        {
            get
            {
                return T(baa.bgt.aLs());
            }
        }
        public static string PServingTemp
        {
            get
            {
                return T(baa.bgt.aLT());
            }
        }
        /// <summary>
        /// The members ending in Water each call a method of their own rather than deriving their
        /// text from the matching member without the suffix. For example, AddedSugarsWater uses aLt
        /// while AddedSugars uses hW.
        /// </summary>
        public static string AddedSugarsWater
        {
            get
            {
                return T(baa.bgt.aLt());
            }
        }
        public static string AlcoholWater
        {
            get
            {
                return T(baa.bgt.aLU());
            }
        }
        public static string CacaoFat
        {
            get
            {
                return T(baa.bgt.hj());
            }
        }
        public static string CacaoFatWater
        {
            get
            {
                return T(baa.bgt.aLu());
            }
        }
        public static string CacaoSolids
        {
            get
            {
                return T(baa.bgt.agY());
            }
        }
        public static string CacaoSolidsWater
        {
            get
            {
                return T(baa.bgt.aLV());
            }
        }
        public static string CarbohydratesWater
        {
            get
            {
                return T(baa.bgt.aLv());
            }
        }
        public static string CarbsEU
        {
            get
            {
                return T(baa.bgt.afR());
            }
        }
        public static string CarbsEUWater
        {
            get
            {
                return T(baa.bgt.aLW());
            }
        }
        public static string EnergyFromProtein
        {
            get
            {
                return T(baa.bgt.aLw());
            }
        }
        public static string Energy100g
        {
            get
            {
                return T(baa.bgt.aLX());
            }
        }
        public static string Evaporation
        {
            get
            {
                return T(baa.bgt.tF());
            }
        }
        public static string EvaporationP
        {
            get
            {
                return T(baa.bgt.aLx());
            }
        }
        public static string FiberWater
        {
            get
            {
                return T(baa.bgt.aLY());
            }
        }
        public static string FinalWater
        {
            get
            {
                return T(baa.bgt.aLy());
            }
        }
        /// <summary>
        /// FinalWeight, FinalWater, FinalWaterP and FinalMix each have their own method.
        /// RescaleFinalWeight and RescaleFinalWaterP further down are also separate and do not
        /// combine these strings.
        /// </summary>
        public static string FinalWeight
        {
            get
            {
                return T(baa.bgt.tu());
            }
        }
        public static string FreezingPoint
        {
            get
            {
                return T(baa.bgt.Jc());
            }
        }
        public static string IceCreamVolume
        {
            get
            {
                return T(baa.bgt.oY());
            }
        }
        public static string LactoseWater
        {
            get
            {
                return T(baa.bgt.aLZ());
            }
        }
        public static string MilkFatWater
        {
            get
            {
                return T(baa.bgt.aLz());
            }
        }
        public static string MixVolume
        {
            get
            {
                return T(baa.bgt.pb());
            }
        }
        public static string OtherFatWater
        {
            get
            {
                return T(baa.bgt.alA());
            }
        }
        public static string OtherSolidsWater
        {
            get
            {
                return T(baa.bgt.ala());
            }
        }
        public static string Overrun
        {
            get
            {
                return T(baa.bgt.NL());
            }
        }
        public static string PACNormalized
        {
            get
            {
                return T(baa.bgt.alB());
            }
        }
        public static string PACtot
        {
            get
            {
                return T(baa.bgt.alb());
            }
        }
        public static string PACtotnormalized
        {
            get
            {
                return T(baa.bgt.alC());
            }
        }
        public static string PolyolsWater
        {
            get
            {
                return T(baa.bgt.alc());
            }
        }
        public static string ProteinWater
        {
            get
            {
                return T(baa.bgt.alD());
            }
        }
        public static string SaltWater
        {
            get
            {
                return T(baa.bgt.ald());
            }
        }
        public static string SaturatedFatWater
        {
            get
            {
                return T(baa.bgt.alE());
            }
        }
        public static string SaturatedUnsaturated
        {
            get
            {
                return T(baa.bgt.ale());
            }
        }
        /// <summary>
        /// ServingTempCorvitto calls Jb, while ServingTemp calls JB. Both exist as separate methods
        /// on baa.bgt, so case matters when copying a call. PServingTemp (aLT) and
        /// ServingTempGelato (JC) are two more distinct sources.
        /// </summary>
        public static string ServingTempCorvitto
        {
            get
            {
                return T(baa.bgt.Jb());
            }
        }
        public static string SugarWater
        {
            get
            {
                return T(baa.bgt.alF());
            }
        }
        public static string TotalFatWater
        {
            get
            {
                return T(baa.bgt.alf());
            }
        }
        public static string TotalSolidsWater
        {
            get
            {
                return T(baa.bgt.alG());
            }
        }
        public static string TotalSugarslabel
        {
            get
            {
                return T(baa.bgt.agx());
            }
        }
        public static string TotalSugarslabelWater
        {
            get
            {
                return T(baa.bgt.alg());
            }
        }
        public static string TotalSugarsWater
        {
            get
            {
                return T(baa.bgt.alH());
            }
        }
        /// <summary>
        /// TotCost (aKS) and TotalCost (aFy) are separate members with separate methods. Neither is
        /// an alias of the other, so they can return different strings.
        /// </summary>
        public static string TotCost
        {
            get
            {
                return T(baa.bgt.aKS());
            }
        }
        public static string TotalCost
        {
            get
            {
                return T(baa.bgt.aFy());
            }
        }
        public static string TransFatWater
        {
            get
            {
                return T(baa.bgt.alh());
            }
        }
        public static string TSNFWater
        {
            get
            {
                return T(baa.bgt.alI());
            }
        }
        public static string UnsaturatedFat
        {
            get
            {
                return T(baa.bgt.afr());
            }
        }
        public static string UnsaturatedFatWater
        {
            get
            {
                return T(baa.bgt.ali());
            }
        }
        public static string CurrentVersionIsUpToDate
        {
            get
            {
                return T(baa.bgt.alJ());
            }
        }
        public static string Back
        {
            get
            {
                return T(baa.bgt.alj());
            }
        }
        public static string Preview
        {
            get
            {
                return T(baa.bgt.cA());
            }
        }
        public static string CostKg
        {
            get
            {
                return T(baa.bgt.ps());
            }
        }
        public static string Ingredients
        {
            get
            {
                return T(baa.bgt.rD());
            }
        }
        public static string Contains
        {
            get
            {
                return T(baa.bgt.afA());
            }
        }
        public static string Traces
        {
            get
            {
                return T(baa.bgt.alK());
            }
        }
        public static string LastModified
        {
            get
            {
                return T(baa.bgt.alk());
            }
        }
        /// <summary>
        /// Standard, User and Database here are independent of StandardDatabase and UserDatabase
        /// below. The longer strings are fetched whole rather than joined from these parts.
        /// </summary>
        public static string Standard
        {
            get
            {
                return T(baa.bgt.Eu());
            }
        }
        public static string User
        {
            get
            {
                return T(baa.bgt.Fp());
            }
        }
        public static string Database
        {
            get
            {
                return T(baa.bgt.alL());
            }
        }
        public static string TotalAmount
        {
            get
            {
                return T(baa.bgt.all());
            }
        }
        public static string EstimatedDensity
        {
            get
            {
                return T(baa.bgt.aKF());
            }
        }
        public static string Update
        {
            get
            {
                return T(baa.bgt.MP());
            }
        }
        public static string Updated
        {
            get
            {
                return T(baa.bgt.alM());
            }
        }
        public static string Recipe
        {
            get
            {
                return T(baa.bgt.aff());
            }
        }
        public static string Page
        {
            get
            {
                return T(baa.bgt.alm());
            }
        }
        public static string Language
        {
            get
            {
                return T(baa.bgt.kg());
            }
        }
        public static string Working
        {
            get
            {
                return T(baa.bgt.alN());
            }
        }
        public static string Password
        {
            get
            {
                return T(baa.bgt.aln());
            }
        }
        public static string HandleIngredients
        {
            get
            {
                return T(baa.bgt.alO());
            }
        }
        public static string StandardDatabase
        {
            get
            {
                return T(baa.bgt.alo());
            }
        }
        public static string UserDatabase
        {
            get
            {
                return T(baa.bgt.alP());
            }
        }
        public static string Hardness
        {
            get
            {
                return T(baa.bgt.Ur());
            }
        }
        public static string FrozenWater
        {
            get
            {
                return T(baa.bgt.alp());
            }
        }
        public static string New
        {
            get
            {
                return T(baa.bgt.sL());
            }
        }
        public static string CustardBase
        {
            get
            {
                return T(baa.bgt.alQ());
            }
        }
        public static string NoCook
        {
            get
            {
                return T(baa.bgt.alq());
            }
        }
        public static string SoftBase
        {
            get
            {
                return T(baa.bgt.alR());
            }
        }
        /// <summary>
        /// General is fetched through T. Like its neighbours, it has no stored copy, so any change
        /// in what Translator.GetString returns shows up on the next read.
        /// </summary>
        public static string General
        {
            get
            {
                return T(baa.bgt.Jp());
            }
        }
        public static string Rescale
        {
            get
            {
                return T(baa.bgt.alr());
            }
        }
        public static string ClickToRescale
        {
            get
            {
                return T(baa.bgt.alS());
            }
        }
        public static string Current
        {
            get
            {
                return T(baa.bgt.als());
            }
        }
        public static string Compare
        {
            get
            {
                return T(baa.bgt.KE());
            }
        }
        public static string SuperPremium
        {
            get
            {
                return T(baa.bgt.alT());
            }
        }
        public static string Premium
        {
            get
            {
                return T(baa.bgt.alt());
            }
        }
        public static string Gelato
        {
            get
            {
                return T(baa.bgt.JL());
            }
        }
        public static string Sorbet
        {
            get
            {
                return T(baa.bgt.JM());
            }
        }
        public static string Noname
        {
            get
            {
                return T(baa.bgt.aN());
            }
        }
        /// <summary>
        /// Milk is translated through baa.bgt.acv() and T. The later cMilk returns the literal
        /// "Milk" without T, so code that needs an unchanging value and code that needs translated
        /// text use different members.
        /// </summary>
        public static string Milk
        {
            get
            {
                return T(baa.bgt.acv());
            }
        }
        /// <summary>
        /// Eggs (alU) here and Egg (anE) in the ingredient-kind group further down use different
        /// methods. The plural and singular members are not interchangeable.
        /// </summary>
        public static string Eggs
        {
            get
            {
                return T(baa.bgt.alU());
            }
        }
        public static string Fish
        {
            get
            {
                return T(baa.bgt.alu());
            }
        }
        public static string Shellfish
        {
            get
            {
                return T(baa.bgt.alV());
            }
        }
        public static string TreeNuts
        {
            get
            {
                return T(baa.bgt.alv());
            }
        }
        public static string Peanuts
        {
            get
            {
                return T(baa.bgt.alW());
            }
        }
        public static string Wheat
        {
            get
            {
                return T(baa.bgt.alw());
            }
        }
        public static string Soybeans
        {
            get
            {
                return T(baa.bgt.alX());
            }
        }
        public static string IceCream
        {
            get
            {
                return T(baa.bgt.lJ());
            }
        }
        public static string ProfileSaved
        {
            get
            {
                return T(baa.bgt.alx());
            }
        }
        public static string Panels
        {
            get
            {
                return T(baa.bgt.Rt());
            }
        }
        public static string Data
        {
            get
            {
                return T(baa.bgt.et());
            }
        }
        public static string Serving
        {
            get
            {
                return T(baa.bgt.alY());
            }
        }
        public static string ProfileCleared
        {
            get
            {
                return T(baa.bgt.aly());
            }
        }
        public static string Translated
        {
            get
            {
                return T(baa.bgt.alZ());
            }
        }
        public static string ReadOnly
        {
            get
            {
                return T(baa.bgt.alz());
            }
        }
        public static string Generate
        {
            get
            {
                return T(baa.bgt.aMA());
            }
        }
        public static string Template
        {
            get
            {
                return T(baa.bgt.Fn());
            }
        }
        /// <summary>
        /// SampleHTML is declared as object although T returns a string. Callers see only an object
        /// reference and must cast it or call ToString to use string members. The value at run time
        /// is still the string from T.
        /// </summary>
        public static object SampleHTML
        {
            get
            {
                return T(baa.bgt.aMa());
            }
        }
        public static string CloseTab
        {
            get
            {
                return T(baa.bgt.aMB());
            }
        }
        public static string NewTab
        {
            get
            {
                return T(baa.bgt.tV());
            }
        }
        public static string DownloadingLatestVersion
        {
            get
            {
                return T(baa.bgt.aMb());
            }
        }
        public static string CopyingIngredientsToClipboard
        {
            get
            {
                return T(baa.bgt.aMC());
            }
        }
        public static string CopyingDataToClipboard
        {
            get
            {
                return T(baa.bgt.aMc());
            }
        }
        public static string LoadingDatabase
        {
            get
            {
                return T(baa.bgt.aMD());
            }
        }
        public static string Saving
        {
            get
            {
                return T(baa.bgt.aMd());
            }
        }
        public static string Searching
        {
            get
            {
                return T(baa.bgt.aME());
            }
        }
        public static string Convert
        {
            get
            {
                return T(baa.bgt.aMe());
            }
        }
        public static string Amount
        {
            get
            {
                return T(baa.bgt.ma());
            }
        }
        public static string AddIns
        {
            get
            {
                return T(baa.bgt.rT());
            }
        }
        public static string LabelSugars
        {
            get
            {
                return T(baa.bgt.aMF());
            }
        }
        public static string SugarAlcohol
        {
            get
            {
                return T(baa.bgt.aMf());
            }
        }
        public static string Date
        {
            get
            {
                return T(baa.bgt.nf());
            }
        }
        /// <summary>
        /// Yes (aMG) and No (aMg) differ only in the case of the final letter of their method
        /// names. Swapping the case in an edit would swap the two answers.
        /// </summary>
        public static string Yes
        {
            get
            {
                return T(baa.bgt.aMG());
            }
        }
        public static string No
        {
            get
            {
                return T(baa.bgt.aMg());
            }
        }
        public static string Hide
        {
            get
            {
                return T(baa.bgt.aMH());
            }
        }
        public static string Error
        {
            get
            {
                return T(baa.bgt.aMh());
            }
        }
        public static string CopiedToClipoard
        {
            get
            {
                return T(baa.bgt.aMI());
            }
        }
        public static string EstimatedMaxOverrun
        {
            get
            {
                return T(baa.bgt.aMi());
            }
        }
        public static string NotInDatabase
        {
            get
            {
                return T(baa.bgt.aMJ());
            }
        }
        public static string NotFound
        {
            get
            {
                return T(baa.bgt.aMj());
            }
        }
        public static string AutoArrange
        {
            get
            {
                return T(baa.bgt.aMK());
            }
        }
        /// <summary>
        /// Save, SaveToFile, SaveToFileQ, SaveFile, Saving, Saved and SaveTable each call their own
        /// baa.bgt method. Each one is edited on its own.
        /// </summary>
        public static string Save
        {
            get
            {
                return T(baa.bgt.ea());
            }
        }
        public static string SaveToFileQ
        {
            get
            {
                return T(baa.bgt.aMk());
            }
        }
        public static string Move
        {
            get
            {
                return T(baa.bgt.aML());
            }
        }
        public static string Copy
        {
            get
            {
                return T(baa.bgt.aMl());
            }
        }
        public static string Rename
        {
            get
            {
                return T(baa.bgt.aMM());
            }
        }
        public static string Chocolate
        {
            get
            {
                return T(baa.bgt.aMm());
            }
        }
        public static string NoEggBase
        {
            get
            {
                return T(baa.bgt.aMN());
            }
        }
        public static string ServingTempGelato
        {
            get
            {
                return T(baa.bgt.JC());
            }
        }
        public static string Emulsifiers
        {
            get
            {
                return T(baa.bgt.hO());
            }
        }
        public static string EditChart
        {
            get
            {
                return T(baa.bgt.Tm());
            }
        }
        public static string AddChart
        {
            get
            {
                return T(baa.bgt.aMn());
            }
        }
        public static string RemoveChart
        {
            get
            {
                return T(baa.bgt.Tn());
            }
        }
        public static string Tags
        {
            get
            {
                return T(baa.bgt.nC());
            }
        }
        public static string Importing
        {
            get
            {
                return T(baa.bgt.aMO());
            }
        }
        public static string CopyToClipboard
        {
            get
            {
                return T(baa.bgt.aMo());
            }
        }
        public static string AppendRecipe
        {
            get
            {
                return T(baa.bgt.aMP());
            }
        }
        public static string Print
        {
            get
            {
                return T(baa.bgt.eE());
            }
        }
        public static string Calculator
        {
            get
            {
                return T(baa.bgt.aMp());
            }
        }
        public static string CloseAllButThis
        {
            get
            {
                return T(baa.bgt.aMQ());
            }
        }
        public static string BakersPercentage
        {
            get
            {
                return T(baa.bgt.aMq());
            }
        }
        public static string Open
        {
            get
            {
                return T(baa.bgt.NV());
            }
        }
        public static string MilkProtein
        {
            get
            {
                return T(baa.bgt.aMR());
            }
        }
        public static string Close
        {
            get
            {
                return T(baa.bgt.aMr());
            }
        }
        public static string CreatingBackup
        {
            get
            {
                return T(baa.bgt.aMS());
            }
        }
        public static string InventoryUpdated
        {
            get
            {
                return T(baa.bgt.aMs());
            }
        }
        public static string YouMustEnterABarcodeID
        {
            get
            {
                return T(baa.bgt.aMT());
            }
        }
        public static string Paste
        {
            get
            {
                return T(baa.bgt.aMt());
            }
        }
        public static string Caramel
        {
            get
            {
                return T(baa.bgt.iB());
            }
        }
        public static string Interpolate
        {
            get
            {
                return T(baa.bgt.ahY());
            }
        }
        public static string Reload
        {
            get
            {
                return T(baa.bgt.aMU());
            }
        }
        public static string Display
        {
            get
            {
                return T(baa.bgt.aMu());
            }
        }
        public static string Value
        {
            get
            {
                return T(baa.bgt.DO());
            }
        }
        public static string Sweetness
        {
            get
            {
                return T(baa.bgt.aMV());
            }
        }
        public static string Solids
        {
            get
            {
                return T(baa.bgt.aMv());
            }
        }
        public static string Instructions
        {
            get
            {
                return T(baa.bgt.aMW());
            }
        }
        public static string Simple
        {
            get
            {
                return T(baa.bgt.RR());
            }
        }
        public static string Insert
        {
            get
            {
                return T(baa.bgt.aMw());
            }
        }
        public static string Saved
        {
            get
            {
                return T(baa.bgt.aMX());
            }
        }
        public static string VisibleColumns
        {
            get
            {
                return T(baa.bgt.aMx());
            }
        }
        public static string AddToProduction
        {
            get
            {
                return T(baa.bgt.aMY());
            }
        }
        /// <summary>
        /// Revision, NewRevision, OpenRevision, DeleteRevision and ManageRevisions are fetched
        /// separately. None is produced by prefixing the Revision string.
        /// </summary>
        public static string Revision
        {
            get
            {
                return T(baa.bgt.aMy());
            }
        }
        public static string NewRevision
        {
            get
            {
                return T(baa.bgt.aMZ());
            }
        }
        public static string OpenRevision
        {
            get
            {
                return T(baa.bgt.aMz());
            }
        }
        public static string DeleteRevision
        {
            get
            {
                return T(baa.bgt.amA());
            }
        }
        public static string CloseAll
        {
            get
            {
                return T(baa.bgt.ama());
            }
        }
        public static string Merge
        {
            get
            {
                return T(baa.bgt.SW());
            }
        }
        public static string Show
        {
            get
            {
                return T(baa.bgt.amB());
            }
        }
        public static string Other
        {
            get
            {
                return T(baa.bgt.Ux());
            }
        }
        public static string NewVersionAvailable
        {
            get
            {
                return T(baa.bgt.amb());
            }
        }
        public static string Edit
        {
            get
            {
                return T(baa.bgt.Gr());
            }
        }
        public static string Produce
        {
            get
            {
                return T(baa.bgt.se());
            }
        }
        public static string AddToPlanning
        {
            get
            {
                return T(baa.bgt.amC());
            }
        }
        public static string Add
        {
            get
            {
                return T(baa.bgt.rI());
            }
        }
        public static string Image
        {
            get
            {
                return T(baa.bgt.amc());
            }
        }
        public static string Produced
        {
            get
            {
                return T(baa.bgt.amD());
            }
        }
        public static string Formula
        {
            get
            {
                return T(baa.bgt.MB());
            }
        }
        public static string Per
        {
            get
            {
                return T(baa.bgt.amd());
            }
        }
        public static string Volume
        {
            get
            {
                return T(baa.bgt.IP());
            }
        }
        /// <summary>
        /// AddToFavourites (amE) and RemoveFromFavourites (ame) are another pair whose methods
        /// differ only in letter case. Keep the case exactly as written when copying these calls.
        /// </summary>
        public static string AddToFavourites
        {
            get
            {
                return T(baa.bgt.amE());
            }
        }
        public static string RemoveFromFavourites
        {
            get
            {
                return T(baa.bgt.ame());
            }
        }
        public static string CompareData
        {
            get
            {
                return T(baa.bgt.amF());
            }
        }
        public static string CompareChart
        {
            get
            {
                return T(baa.bgt.amf());
            }
        }
        public static string SaveToFile
        {
            get
            {
                return T(baa.bgt.amG());
            }
        }
        /// <summary>
        /// Import, Importing, ImportFiles and ImportingFrom are independent. ImportingFrom is not
        /// built from Importing, so any text after it is supplied by the caller, not by this class.
        /// </summary>
        public static string Import
        {
            get
            {
                return T(baa.bgt.EZ());
            }
        }
        public static string UsedIn
        {
            get
            {
                return T(baa.bgt.amg());
            }
        }
        public static string LoadFromFile
        {
            get
            {
                return T(baa.bgt.amH());
            }
        }
        public static string Translate
        {
            get
            {
                return T(baa.bgt.amh());
            }
        }
        public static string HandleAllergens
        {
            get
            {
                return T(baa.bgt.amI());
            }
        }
        public static string ImportFiles
        {
            get
            {
                return T(baa.bgt.ami());
            }
        }
        public static string OpenFile
        {
            get
            {
                return T(baa.bgt.amJ());
            }
        }
        public static string SaveFile
        {
            get
            {
                return T(baa.bgt.amj());
            }
        }
        public static string Export
        {
            get
            {
                return T(baa.bgt.OO());
            }
        }
        public static string Groups
        {
            get
            {
                return T(baa.bgt.aKI());
            }
        }
        public static string Scale
        {
            get
            {
                return T(baa.bgt.ll());
            }
        }
        public static string Lock
        {
            get
            {
                return T(baa.bgt.amK());
            }
        }
        /// <summary>
        /// SetWeightAndRescale (amk) and SetWeightAndLock (aml) are distinct members. Rescale, Lock
        /// and the other Rescale names are separate sources, not parts these strings are assembled
        /// from.
        /// </summary>
        public static string SetWeightAndRescale
        {
            get
            {
                return T(baa.bgt.amk());
            }
        }
        public static string SpecifyVolume
        {
            get
            {
                return T(baa.bgt.amL());
            }
        }
        public static string SetWeightAndLock
        {
            get
            {
                return T(baa.bgt.aml());
            }
        }
        public static string AdvancedRescale
        {
            get
            {
                return T(baa.bgt.amM());
            }
        }
        public static string FinalMix
        {
            get
            {
                return T(baa.bgt.amm());
            }
        }
        public static string FinalWaterP
        {
            get
            {
                return T(baa.bgt.amN());
            }
        }
        public static string MinimumAmount
        {
            get
            {
                return T(baa.bgt.amn());
            }
        }
        public static string MaximumAmount
        {
            get
            {
                return T(baa.bgt.amO());
            }
        }
        public static string PACPOD
        {
            get
            {
                return T(baa.bgt.amo());
            }
        }
        public static string HardeningFactor
        {
            get
            {
                return T(baa.bgt.agy());
            }
        }
        public static string ChocolateAdvanced
        {
            get
            {
                return T(baa.bgt.amP());
            }
        }
        public static string Dairy
        {
            get
            {
                return T(baa.bgt.jd());
            }
        }
        public static string ChangeCategory
        {
            get
            {
                return T(baa.bgt.amp());
            }
        }
        /// <summary>
        /// Min (amQ) and Max (amq) are translated through baa.bgt. The lowercase minLbl and maxLbl
        /// near the end pass "Min. " and "Max. " literals to T, so the two pairs can carry
        /// different text.
        /// </summary>
        public static string Min
        {
            get
            {
                return T(baa.bgt.amQ());
            }
        }
        public static string Max
        {
            get
            {
                return T(baa.bgt.amq());
            }
        }
        public static string NoDescriptionAvailable
        {
            get
            {
                return T(baa.bgt.amR());
            }
        }
        public static string ScoopabilityAt
        {
            get
            {
                return T(baa.bgt.amr());
            }
        }
        /// <summary>
        /// To is fetched through baa.bgt.amS(). The later toLbl passes the literal " to " with
        /// spaces to T instead, so choose according to whether the surrounding spacing must come
        /// with the word.
        /// </summary>
        public static string To
        {
            get
            {
                return T(baa.bgt.amS());
            }
        }
        public static string CopyOnlineDatabase
        {
            get
            {
                return T(baa.bgt.ams());
            }
        }
        public static string BackupCreated
        {
            get
            {
                return T(baa.bgt.amT());
            }
        }
        public static string BatchNumbers
        {
            get
            {
                return T(baa.bgt.amt());
            }
        }
        public static string SyntaxError
        {
            get
            {
                return T(baa.bgt.amU());
            }
        }
        public static string NameEmpty
        {
            get
            {
                return T(baa.bgt.amu());
            }
        }
        public static string FormulaEmpty
        {
            get
            {
                return T(baa.bgt.amV());
            }
        }
        public static string NutrientInfo
        {
            get
            {
                return T(baa.bgt.amv());
            }
        }
        public static string Rearrange
        {
            get
            {
                return T(baa.bgt.amW());
            }
        }
        public static string DoubleClickToEdit
        {
            get
            {
                return T(baa.bgt.it());
            }
        }
        public static string RescaleMixVolume
        {
            get
            {
                return T(baa.bgt.amw());
            }
        }
        public static string RescaleFinalWeight
        {
            get
            {
                return T(baa.bgt.amX());
            }
        }
        public static string RescaleFinalWaterP
        {
            get
            {
                return T(baa.bgt.amx());
            }
        }
        public static string Calories
        {
            get
            {
                return T(baa.bgt.amY());
            }
        }
        public static string Soft
        {
            get
            {
                return T(baa.bgt.amy());
            }
        }
        public static string Hard
        {
            get
            {
                return T(baa.bgt.amZ());
            }
        }
        public static string Nutrients
        {
            get
            {
                return T(baa.bgt.tR());
            }
        }
        public static string BalanceToCompare
        {
            get
            {
                return T(baa.bgt.amz());
            }
        }
        public static string ReportGenerated
        {
            get
            {
                return T(baa.bgt.aNA());
            }
        }
        public static string CreateChartFromRecipe
        {
            get
            {
                return T(baa.bgt.aNa());
            }
        }
        public static string CreateChartFromAll
        {
            get
            {
                return T(baa.bgt.aNB());
            }
        }
        public static string CreateChartFromCompare
        {
            get
            {
                return T(baa.bgt.aNb());
            }
        }
        public static string CreateChartFromNutrients
        {
            get
            {
                return T(baa.bgt.aNC());
            }
        }
        public static string DoubleClickToSpecifyVolume
        {
            get
            {
                return T(baa.bgt.aNc());
            }
        }
        public static string AddingToFavourites
        {
            get
            {
                return T(baa.bgt.aND());
            }
        }
        public static string RightClickForOptions
        {
            get
            {
                return T(baa.bgt.aNd());
            }
        }
        public static string ClickBarToEdit
        {
            get
            {
                return T(baa.bgt.aNE());
            }
        }
        public static string IceCreamWizard
        {
            get
            {
                return T(baa.bgt.sb());
            }
        }
        public static string RecipeGenerator
        {
            get
            {
                return T(baa.bgt.aNe());
            }
        }
        public static string ListConnectedProducts
        {
            get
            {
                return T(baa.bgt.aNF());
            }
        }
        public static string Products
        {
            get
            {
                return T(baa.bgt.ahy());
            }
        }
        public static string RecipeNameQ
        {
            get
            {
                return T(baa.bgt.aNf());
            }
        }
        public static string Diff
        {
            get
            {
                return T(baa.bgt.aNG());
            }
        }
        public static string EvaporationCalculator
        {
            get
            {
                return T(baa.bgt.aNg());
            }
        }
        public static string Overwrite
        {
            get
            {
                return T(baa.bgt.aNH());
            }
        }
        public static string Liquid
        {
            get
            {
                return T(baa.bgt.aNh());
            }
        }
        public static string Cream
        {
            get
            {
                return T(baa.bgt.acV());
            }
        }
        public static string SecondarySugar
        {
            get
            {
                return T(baa.bgt.aNI());
            }
        }
        public static string Filler
        {
            get
            {
                return T(baa.bgt.aNi());
            }
        }
        /// <summary>
        /// None is declared as object like SampleHTML, so callers need a cast to use it as a
        /// string. C# is case-sensitive, so the lowercase none near the end is a separate string
        /// property that passes "none" to T.
        /// </summary>
        public static object None
        {
            get
            {
                return T(baa.bgt.aNJ());
            }
        }
        public static string WrongPINCode
        {
            get
            {
                return T(baa.bgt.aNj());
            }
        }
        public static string PrintSetup
        {
            get
            {
                return T(baa.bgt.aNK());
            }
        }
        public static string ManageRevisions
        {
            get
            {
                return T(baa.bgt.aNk());
            }
        }
        public static string Excel
        {
            get
            {
                return T(baa.bgt.RI());
            }
        }
        public static string Quick
        {
            get
            {
                return T(baa.bgt.rV());
            }
        }
        public static string File
        {
            get
            {
                return T(baa.bgt.akU());
            }
        }
        public static string Settings
        {
            get
            {
                return T(baa.bgt.rQ());
            }
        }
        public static string Help
        {
            get
            {
                return T(baa.bgt.rf());
            }
        }
        public static string Tools
        {
            get
            {
                return T(baa.bgt.Sc());
            }
        }
        public static string Inventory
        {
            get
            {
                return T(baa.bgt.sp());
            }
        }
        public static string OpenScaled
        {
            get
            {
                return T(baa.bgt.aNL());
            }
        }
        public static string Recent
        {
            get
            {
                return T(baa.bgt.rK());
            }
        }
        public static string CheckForUpdates
        {
            get
            {
                return T(baa.bgt.aNl());
            }
        }
        public static string OnlineDatabase
        {
            get
            {
                return T(baa.bgt.aNM());
            }
        }
        public static string SelectFont
        {
            get
            {
                return T(baa.bgt.aNm());
            }
        }
        public static string Exit
        {
            get
            {
                return T(baa.bgt.aNN());
            }
        }
        public static string VeganSugar
        {
            get
            {
                return T(baa.bgt.aNn());
            }
        }
        public static string SkimMilkPowder
        {
            get
            {
                return T(baa.bgt.acW());
            }
        }
        public static string EggYolk
        {
            get
            {
                return T(baa.bgt.acw());
            }
        }
        public static string Stabilizer
        {
            get
            {
                return T(baa.bgt.aNO());
            }
        }
        public static string Emulsifier
        {
            get
            {
                return T(baa.bgt.jE());
            }
        }
        public static string Changed
        {
            get
            {
                return T(baa.bgt.ne());
            }
        }
        public static string NoChange
        {
            get
            {
                return T(baa.bgt.aNo());
            }
        }
        public static string ReplaceMilkCream
        {
            get
            {
                return T(baa.bgt.aNP());
            }
        }
        public static string SaveAsIngredient
        {
            get
            {
                return T(baa.bgt.aNp());
            }
        }
        public static string WeightGrid
        {
            get
            {
                return T(baa.bgt.RH());
            }
        }
        public static string Liquids
        {
            get
            {
                return T(baa.bgt.aNQ());
            }
        }
        public static string Powders
        {
            get
            {
                return T(baa.bgt.aNq());
            }
        }
        public static string DryIngredients
        {
            get
            {
                return T(baa.bgt.aNR());
            }
        }
        public static string EnergyKJ
        {
            get
            {
                return T(baa.bgt.aNr());
            }
        }
        public static string CarbohydratesMinusFiber
        {
            get
            {
                return T(baa.bgt.aNS());
            }
        }
        public static string TotalSolidsNotFatOrSugar
        {
            get
            {
                return T(baa.bgt.aNs());
            }
        }
        public static string TotSugar2
        {
            get
            {
                return T(baa.bgt.afT());
            }
        }
        public static string TotalSugarsExceptLactose
        {
            get
            {
                return T(baa.bgt.aNT());
            }
        }
        public static string TotalSolidsNotFat
        {
            get
            {
                return T(baa.bgt.aNt());
            }
        }
        public static string TotalSugarsIncludingLactose
        {
            get
            {
                return T(baa.bgt.aNU());
            }
        }
        public static string Sugar2
        {
            get
            {
                return T(baa.bgt.afU());
            }
        }
        public static string AlternativeSugarOverridesTotalSugarsInIngredient
        {
            get
            {
                return T(baa.bgt.aNu());
            }
        }
        public static string MaxP
        {
            get
            {
                return T(baa.bgt.aNV());
            }
        }
        public static string MinP
        {
            get
            {
                return T(baa.bgt.aNv());
            }
        }
        public static string RecommendedMinPValue
        {
            get
            {
                return T(baa.bgt.aNW());
            }
        }
        public static string RecommendedMaxPValue
        {
            get
            {
                return T(baa.bgt.aNw());
            }
        }
        /// <summary>
        /// PDF, CSV and YAML go through T. The CSV file mask at the end is a fixed literal returned
        /// without T, so changing the CSV string here has no effect on that mask.
        /// </summary>
        public static string PDF
        {
            get
            {
                return T(baa.bgt.Rh());
            }
        }
        public static string CSV
        {
            get
            {
                return T(baa.bgt.Ri());
            }
        }
        public static string YAML
        {
            get
            {
                return T(baa.bgt.RJ());
            }
        }
        public static string SetDefaultFont
        {
            get
            {
                return T(baa.bgt.aNX());
            }
        }
        public static string EvaporateIngredient
        {
            get
            {
                return T(baa.bgt.aNx());
            }
        }
        public static string CustomizeButtons
        {
            get
            {
                return T(baa.bgt.aNY());
            }
        }
        public static string ActivateUsedRecipes
        {
            get
            {
                return T(baa.bgt.aNy());
            }
        }
        public static string NoRangeDefined
        {
            get
            {
                return T(baa.bgt.QD());
            }
        }
        public static string AddInPressTheAddInsButtonToEdit
        {
            get
            {
                return T(baa.bgt.aNZ());
            }
        }
        public static string Created
        {
            get
            {
                return T(baa.bgt.nE());
            }
        }
        public static string ModifyEmulsifierRatiosAndWeights
        {
            get
            {
                return T(baa.bgt.aNz());
            }
        }
        public static string CalculateEvaporationForTheSelectedIngredient
        {
            get
            {
                return T(baa.bgt.anA());
            }
        }
        public static string ImportingFrom
        {
            get
            {
                return T(baa.bgt.ana());
            }
        }
        public static string NotVerified
        {
            get
            {
                return T(baa.bgt.anB());
            }
        }
        public static string SaveTable
        {
            get
            {
                return T(baa.bgt.anb());
            }
        }
        public static string Flatten
        {
            get
            {
                return T(baa.bgt.anC());
            }
        }
        public static string Nut
        {
            get
            {
                return T(baa.bgt.anc());
            }
        }
        public static string Fruit
        {
            get
            {
                return T(baa.bgt.anD());
            }
        }
        public static string Vegetable
        {
            get
            {
                // The @ prefix makes the compiler read and as a plain method name on baa.bgt
                // rather than as the contextual keyword used in patterns. Removing it can break
                // compilation under newer language versions.
                return T(baa.bgt.@and());
            }
        }
        public static string Egg
        {
            get
            {
                return T(baa.bgt.anE());
            }
        }
        public static string Flavour
        {
            get
            {
                return T(baa.bgt.ane());
            }
        }
        public static string Oil
        {
            get
            {
                return T(baa.bgt.anF());
            }
        }
        public static string Note
        {
            get
            {
                return T(baa.bgt.na());
            }
        }
        public static string SavingDatabase
        {
            get
            {
                return T(baa.bgt.anf());
            }
        }
        public static string ClearDefaultNote
        {
            get
            {
                return T(baa.bgt.anG());
            }
        }
        public static string SetDefaultNote
        {
            get
            {
                return T(baa.bgt.ang());
            }
        }
        public static string MinimizeCost
        {
            get
            {
                return T(baa.bgt.anH());
            }
        }
        public static string Empty
        {
            get
            {
                return T(baa.bgt.anh());
            }
        }
        public static string YouMustSaveTheRecipeFirst
        {
            get
            {
                return T(baa.bgt.anI());
            }
        }
        public static string BowlCapacity
        {
            get
            {
                return T(baa.bgt.ani());
            }
        }
        /// <summary>
        /// NoFlavor through SaltedCaramel are all fetched the same way, each through its own
        /// method. Adding a flavour means adding a member with its own baa.bgt call, since there is
        /// no list or loop here to extend.
        /// </summary>
        public static string NoFlavor
        {
            get
            {
                return T(baa.bgt.anJ());
            }
        }
        public static string Almond
        {
            get
            {
                return T(baa.bgt.anj());
            }
        }
        public static string Banana
        {
            get
            {
                return T(baa.bgt.anK());
            }
        }
        public static string Blueberry
        {
            get
            {
                return T(baa.bgt.ank());
            }
        }
        public static string Cherry
        {
            get
            {
                return T(baa.bgt.anL());
            }
        }
        public static string Coffee
        {
            get
            {
                return T(baa.bgt.anl());
            }
        }
        public static string DarkChocolate
        {
            get
            {
                return T(baa.bgt.anM());
            }
        }
        public static string Gianduja
        {
            get
            {
                return T(baa.bgt.anm());
            }
        }
        public static string Hazelnut
        {
            get
            {
                return T(baa.bgt.anN());
            }
        }
        public static string Lemon
        {
            get
            {
                return T(baa.bgt.ann());
            }
        }
        public static string Licorice
        {
            get
            {
                return T(baa.bgt.anO());
            }
        }
        public static string Mango
        {
            get
            {
                return T(baa.bgt.ano());
            }
        }
        public static string MediumChocolate
        {
            get
            {
                return T(baa.bgt.anP());
            }
        }
        public static string MilkChocolate
        {
            get
            {
                return T(baa.bgt.anp());
            }
        }
        public static string Orange
        {
            get
            {
                return T(baa.bgt.anQ());
            }
        }
        public static string Pistachio
        {
            get
            {
                return T(baa.bgt.anq());
            }
        }
        public static string Raspberry
        {
            get
            {
                return T(baa.bgt.anR());
            }
        }
        public static string Strawberry
        {
            get
            {
                return T(baa.bgt.anr());
            }
        }
        public static string Vanilla
        {
            get
            {
                return T(baa.bgt.anS());
            }
        }
        public static string SaltedCaramel
        {
            get
            {
                return T(baa.bgt.ans());
            }
        }
        public static string OldDBID
        {
            get
            {
                return T(baa.bgt.anT());
            }
        }
        public static string UsedCount
        {
            get
            {
                return T(baa.bgt.ant());
            }
        }
        public static string WeightP
        {
            get
            {
                return T(baa.bgt.anU());
            }
        }
        public static string SortOrder
        {
            get
            {
                return T(baa.bgt.anu());
            }
        }
        public static string All
        {
            get
            {
                return T(baa.bgt.aHv());
            }
        }
        public static string AlreadyOpen
        {
            get
            {
                return T(baa.bgt.anV());
            }
        }
        public static string BatchVolume
        {
            get
            {
                return T(baa.bgt.anv());
            }
        }
        public static string MakeADonation
        {
            get
            {
                return T(baa.bgt.anW());
            }
        }
        public static string Unassigned
        {
            get
            {
                return T(baa.bgt.anw());
            }
        }
        public static string SugarComposition
        {
            get
            {
                return T(baa.bgt.anX());
            }
        }
        public static string ReloadCompareRecipe
        {
            get
            {
                return T(baa.bgt.anx());
            }
        }
        public static string InvalidValue
        {
            get
            {
                return T(baa.bgt.anY());
            }
        }
        public static string ThisFileAllreadyExistsOverwrite
        {
            get
            {
                return T(baa.bgt.any());
            }
        }
        public static string DailyValue
        {
            get
            {
                return T(baa.bgt.anZ());
            }
        }
        public static string Rating
        {
            get
            {
                return T(baa.bgt.So());
            }
        }
        public static string RestoreDefault
        {
            get
            {
                return T(baa.bgt.anz());
            }
        }
        public static string Extraction
        {
            get
            {
                return T(baa.bgt.aOA());
            }
        }
        public static string ScaledWeight
        {
            get
            {
                return T(baa.bgt.aOa());
            }
        }
        public static string AddTag
        {
            get
            {
                return T(baa.bgt.aOB());
            }
        }
        public static string AddGroup
        {
            get
            {
                return T(baa.bgt.aOb());
            }
        }
        public static string AddBaseRecipe
        {
            get
            {
                return T(baa.bgt.aOC());
            }
        }
        public static string TotalProduction
        {
            get
            {
                return T(baa.bgt.aOc());
            }
        }
        public static string NotPossible
        {
            get
            {
                return T(baa.bgt.aOD());
            }
        }
        public static string BalanceBase
        {
            get
            {
                return T(baa.bgt.aOd());
            }
        }
        public static string ListIngredients
        {
            get
            {
                return T(baa.bgt.aOE());
            }
        }
        /// <summary>
        /// T is the single funnel for every translated member in the class. It returns
        /// Translator.GetString's result unchanged, with no caching, fallback or formatting of its
        /// own. A change to how strings are resolved therefore belongs in Translator, not in each
        /// property. Because T is private, code outside LTF cannot reach it.
        /// </summary>
        private static string T(string str)
        {
            return Translator.GetString(str);
        }
        /// <summary>
        /// E returns its literal directly instead of going through T, so Translator.GetString never
        /// sees it.
        /// </summary>
        public static string E
        {
            get
            {
                return "";
            }
        }
        /// <summary>
        /// LineSeparator is the two-character carriage return plus line feed, fixed rather than
        /// taken from Environment.NewLine. Text joined with it gets CRLF line breaks on every
        /// platform.
        /// </summary>
        public static string LineSeparator
        {
            get
            {
                return "\r\n";
            }
        }
        /// <summary>
        /// WeightIngrSeparator is a single space returned without T, so it stays the same whatever
        /// Translator returns. Joining a weight of 250 g and Milk with it gives "250 g Milk".
        /// </summary>
        public static string WeightIngrSeparator
        {
            get
            {
                return " ";
            }
        }
        /// <summary>
        /// FreezingCurve, HardnessCurve and P1 to P4 return the fixed names Series1 to Series6 in
        /// order, without T. Because each literal is distinct, code comparing against them can tell
        /// the six apart, and no translation can make two of them equal.
        /// </summary>
        public static string FreezingCurve
        {
            get
            {
                return "Series1";
            }
        }
        public static string HardnessCurve
        {
            get
            {
                return "Series2";
            }
        }
        public static string P1
        {
            get
            {
                return "Series3";
            }
        }
        public static string P2
        {
            get
            {
                return "Series4";
            }
        }
        public static string P3
        {
            get
            {
                return "Series5";
            }
        }
        public static string P4
        {
            get
            {
                return "Series6";
            }
        }
        /// <summary>
        /// From here on, most translated members pass an English literal to T instead of a baa.bgt
        /// result. The literal is the only input, so editing even its spacing or punctuation
        /// changes what Translator.GetString receives.
        /// </summary>
        public static string NewInput
        {
            get
            {
                return T("New input");
            }
        }
        public static string NewAction
        {
            get
            {
                return T("New action");
            }
        }
        /// <summary>
        /// The argument is four characters, a space, "to" and a space. The spaces are part of what
        /// T receives, so trimming them changes the string handed to Translator.GetString.
        /// </summary>
        public static string toLbl
        {
            get
            {
                return T(" to ");
            }
        }
        /// <summary>
        /// "Min. " is five characters and ends with a space, as does "Max. " below. Both include
        /// the period and the trailing space in the argument passed to T.
        /// </summary>
        public static string minLbl
        {
            get
            {
                return T("Min. ");
            }
        }
        public static string maxLbl
        {
            get
            {
                return T("Max. ");
            }
        }
        /// <summary>
        /// cMilk returns "Milk" directly without T, so it keeps that exact value even when the
        /// translated Milk property returns other text.
        /// </summary>
        public static string cMilk
        {
            get
            {
                return "Milk";
            }
        }
        public static string Sum
        {
            get
            {
                return T("Sum");
            }
        }
        public static string Balance
        {
            get
            {
                return T("Balance");
            }
        }
        public static string Recipe_ID
        {
            get
            {
                return T("Recipe ID");
            }
        }
        /// <summary>
        /// CreatedDate passes "Created" to T, while the earlier Created property uses baa.bgt.nE().
        /// ChangedDate and Changed likewise take separate paths, so the two members in each pair
        /// are not guaranteed to match.
        /// </summary>
        public static string CreatedDate
        {
            get
            {
                return T("Created");
            }
        }
        public static string ChangedDate
        {
            get
            {
                return T("Changed");
            }
        }
        public static string ClickToSeeDescription
        {
            get
            {
                return T("Click to see the description");
            }
        }
        public static string Untitled
        {
            get
            {
                return T("Untitled");
            }
        }
        /// <summary>
        /// Unlike Untitled above, this argument ends with a space. The space is part of what T
        /// receives.
        /// </summary>
        public static string UntitledIngredient
        {
            get
            {
                return T("Untitled ingredient ");
            }
        }
        public static string ClickToEditAmountMinMaxParameters
        {
            get
            {
                return T("Click to edit the amount, min and max parameters");
            }
        }
        public static string PACvalue1
        {
            get
            {
                return T("PAC value");
            }
        }
        /// <summary>
        /// The whole sentence is the argument to T. No numbers or placeholders are inserted here.
        /// </summary>
        public static string PortionSizeCannotBeZero
        {
            get
            {
                return T("The portion size can not be zero");
            }
        }
        /// <summary>
        /// DoubleBuffered is returned directly without T, so its exact spelling stays fixed
        /// whatever Translator returns.
        /// </summary>
        public static string DoubleBuffered
        {
            get
            {
                return "DoubleBuffered";
            }
        }
        /// <summary>
        /// The argument ends with a colon and a space. Both characters are part of what T receives.
        /// </summary>
        public static string CantFindIngredientInYourDatabase
        {
            get
            {
                return T("Can't find the ingredient in your database: ");
            }
        }
        /// <summary>
        /// The argument begins with a carriage return and line feed before the sentence. Both
        /// control characters are part of what T receives, so the string is not the plain sentence
        /// alone.
        /// </summary>
        public static string PleaseChooseAnIngredientReplacementFromIngredientDatabase
        {
            get
            {
                return T("\r\nPlease choose a replacement from the ingredient database");
            }
        }
        /// <summary>
        /// E_186 is used as it stands. Its argument begins with a space before "can not be
        /// written", and that space is part of what T receives.
        /// </summary>
        public static string E_186
        {
            get
            {
                return T(" can not be written");
            }
        }
        public static string ProductName
        {
            get
            {
                return T("Product name");
            }
        }
        public static string Vendor
        {
            get
            {
                return T("Vendor");
            }
        }
        public static string Location
        {
            get
            {
                return T("Location");
            }
        }
        public static string UPC
        {
            get
            {
                return T("UPC");
            }
        }
        public static string UID
        {
            get
            {
                return T("UID");
            }
        }
        public static string Quantity
        {
            get
            {
                return T("Quantity");
            }
        }
        public static string MinimumLevel
        {
            get
            {
                return T("Minimum level");
            }
        }
        public static string ListOfInventoryProducts
        {
            get
            {
                return T("List of inventory products");
            }
        }
        /// <summary>
        /// E_188 is used as it stands. Like the other literal-keyed members, it hands T a whole
        /// sentence.
        /// </summary>
        public static string E_188
        {
            get
            {
                return T("No prices were changed");
            }
        }
        /// <summary>
        /// The argument ends with a carriage return and line feed after the question mark. That
        /// line break is part of what T receives.
        /// </summary>
        public static string PricesWereChangedQ
        {
            get
            {
                return T("Prices were changed. Update the ingredient costs?\r\n");
            }
        }
        /// <summary>
        /// The argument begins with a space before "prices", and that space is part of what T
        /// receives, unlike PricesWereChangedQ above.
        /// </summary>
        public static string PricesWereChanged
        {
            get
            {
                return T(" prices were changed");
            }
        }
        public static string CurrentRecipe
        {
            get
            {
                return T("Current recipe");
            }
        }
        /// <summary>
        /// Scoopability passes a literal to T, while ScoopabilityAt earlier comes from
        /// baa.bgt.amr(). The two are separate sources even though their names overlap.
        /// </summary>
        public static string Scoopability
        {
            get
            {
                return T("Scoopability");
            }
        }
        public static string ChargeFree
        {
            get
            {
                return T("Charge free");
            }
        }
        /// <summary>
        /// PACcharge, PACwater, PODcharge, PODwater and the other charge and water members below
        /// each pass their own literal to T. None is built from PAC, POD or Hardness above.
        /// </summary>
        public static string PACcharge
        {
            get
            {
                return T("PAC charge");
            }
        }
        public static string PACwater
        {
            get
            {
                return T("PAC water");
            }
        }
        public static string PODcharge
        {
            get
            {
                return T("POD charge");
            }
        }
        public static string PODwater
        {
            get
            {
                return T("POD water");
            }
        }
        public static string HardnessCharge
        {
            get
            {
                return T("Hardness charge");
            }
        }
        public static string HardnessWater
        {
            get
            {
                return T("Hardness water");
            }
        }
        public static string OverrunCharge
        {
            get
            {
                return T("Overrun charge");
            }
        }
        public static string AddRescaleIngredient
        {
            get
            {
                return T("Add rescale ingredient");
            }
        }
        public static string RescaleRecipe
        {
            get
            {
                return T("Rescale recipe");
            }
        }
        public static string Batch
        {
            get
            {
                return T("Batch");
            }
        }
        public static string GramsPerLiter
        {
            get
            {
                return T("Grams per liter");
            }
        }
        public static string clickToEd
        {
            get
            {
                return T("Click to edit");
            }
        }
        /// <summary>
        /// none is a string property that passes "none" to T. It is distinct from the object-typed
        /// None above, because C# treats the two names as different identifiers.
        /// </summary>
        public static string none
        {
            get
            {
                return T("none");
            }
        }
        /// <summary>
        /// The percent sign is part of the literal "Check %" passed to T.
        /// </summary>
        public static string ChkAmountPrc
        {
            get
            {
                return T("Check %");
            }
        }
        public static string scalebase
        {
            get
            {
                return T("Scale base");
            }
        }
        /// <summary>
        /// The argument includes the trailing colon, so that character is part of what T receives.
        /// </summary>
        public static string Available
        {
            get
            {
                return T("Available:");
            }
        }
        /// <summary>
        /// SimpleCSVFileName returns "Default" and Simple2CSVFileName returns "Simple", both
        /// without T. They stay fixed even where the translated Default and Simple properties
        /// return other text.
        /// </summary>
        public static string SimpleCSVFileName
        {
            get
            {
                return "Default";
            }
        }
        public static string Simple2CSVFileName
        {
            get
            {
                return "Simple";
            }
        }
        /// <summary>
        /// CSVFileMask is a method rather than a property, so callers write LTF.CSVFileMask() with
        /// parentheses. It returns a fixed wildcard pattern, not through T, in which the asterisk
        /// stands for any name, so it matches names such as recipes.csv.
        /// </summary>
        public static string CSVFileMask()
        {
            return "*.csv";
        }
    }
}
