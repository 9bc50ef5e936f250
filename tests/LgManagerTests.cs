/*
 * Checks the game's text and item tables through LgManager and the item classes. AssertSlots is
 * the shared check: a text must be non-empty, its numbered slots must be exactly 0 to count-1, and
 * string.Format must accept it with that many arguments. The first test uses it on the plain ids,
 * the format ids and the event and achievement texts. It then walks every enum and size getter and
 * collects names that must not be empty. The other two tests check that prices rise along each
 * item list and that the first cuisine's next recipe can be reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The text table holds every id src asks for, with exactly the {n} slots its callers fill, and
/// every item the lookups reach.
/// </summary>
public class LgManagerTests
{
    // Ids passed to GetLgById / GetKeyValue in src, shown as plain text (no slots).
    const string PlainIds = "19 20 21 32 33 34 35 38 39 51 59 60 64 69 86 91 92 103 104 105 106 107 112 113 116 121 122 124 145 147 148 150 151 153 154 156 157 158 159 160 164 166 197 200 201 224 225 226 229 230 242 243 249 250 268 270 276 277 278 279 280 281 286 287 288 289 290 291 292 293 294 295 296 298 299 300 311 312 313 314 315 316 317 318 319 320 328 329 330 332 333 348 349 360 362 368 369 370 371 372 374 375 378 379 382 384 391 392 393 394 395 396 397 398 399 400 401 402 403 404 405 406 407 408 409 410 411 419 421 422 423 424 425 426 427 428 431 432 434 435 440 442 443 444 445 449 453 455 456 460 461 462 463 465 466 469 470 471 472 473 474 475 476 479 481 483 484 485 489 490 491 492 494 497 498 499 500 503 506";

    // id:argument count for the ids that string.Format fills.
    const string FormatIds = "7:4 42:1 46:2 56:3 57:4 66:1 109:1 110:1 114:1 125:1 134:1 152:4 161:1 165:2 174:1 196:3 213:2 220:1 222:1 223:5 227:1 228:1 269:1 275:1 310:2 331:1 345:1 346:2 347:1 350:2 351:1 352:2 353:2 354:1 355:2 357:2 358:2 361:3 363:1 364:1 365:2 366:2 367:5 373:3 376:1 380:2 381:3 383:1 385:1 386:3 387:1 388:1 389:2 390:1 412:3 413:3 415:1 416:1 417:1 418:2 420:2 429:2 430:1 433:1 436:2 437:2 438:1 439:1 441:4 446:1 450:1 451:1 452:1 454:1 457:1 458:3 459:3 464:2 467:1 477:1 478:1 480:5 482:1 487:1 488:5 493:2 495:1 496:2 501:2 502:1 504:1 505:1 507:3";

    /// <summary>
    /// Slot numbers are collected without repeats and sorted, so "{0} {0}" passes for a count of 1,
    /// while "{0} and {2}" with a count of 3 fails because it yields [0, 2], not [0, 1, 2].
    /// </summary>
    static void AssertSlots(string text, int count, string what)
    {
        Assert.False(string.IsNullOrEmpty(text), what + " is missing");
        var slots = Regex.Matches(text, @"\{(\d+)\}").Select(m => int.Parse(m.Groups[1].Value)).Distinct().OrderBy(i => i);
        Assert.Equal(Enumerable.Range(0, count), slots);
        // The regex only sees bare {n} slots, so this call catches what it misses. A stray brace,
        // or a slot with a format part that points past the argument count, throws here and fails
        // the test.
        string.Format(text, Enumerable.Repeat((object)"x", count).ToArray());
    }

    /// <summary>
    /// The two id strings are split on single spaces. A doubled space would give an empty id, and
    /// int.Parse would throw on it.
    /// </summary>
    [Fact]
    public void EveryIdAndItemIsThere()
    {
        foreach (string id in PlainIds.Split(' '))
        {
            AssertSlots(LgManager.GetLgById(int.Parse(id)), 0, "text " + id);
            // The result is ignored; this only proves GetKeyValue does not throw for each plain
            // id.
            LgManager.GetKeyValue(int.Parse(id), 1);
        }
        foreach (string pair in FormatIds.Split(' '))
        {
            // Each pair is "id:count", so "7:4" means text 7 must have exactly the slots {0} to
            // {3}.
            string[] p = pair.Split(':');
            AssertSlots(LgManager.GetLgById(int.Parse(p[0])), int.Parse(p[1]), "text " + p[0]);
        }
        // Event 4 takes one argument and events 5 to 12 take none; other event numbers are not
        // checked.
        AssertSlots(LgManager.GetEventDes(4), 1, "event 4");
        for (int i = 5; i <= 12; i++)
        {
            AssertSlots(LgManager.GetEventDes(i), 0, "event " + i);
        }
        // Pins the exact output for id 19 when given an already formatted number.
        Assert.Equal("资金：1,000", LgManager.GetKeyValue(19, "1,000"));
        // The hospital name is expected to be the given name followed directly by text 20.
        Assert.Equal("仁心" + LgManager.GetLgById(20), LgManager.GetHosptialName("仁心"));

        var items = new List<string>();
        // Hospital levels run up to and including MaxHospitalLvl, while doctor and nurse titles
        // below stop one short of their max.
        for (int i = 0; i <= GlobaleData.MaxHospitalLvl(); i++) items.Add(LgManager.GetHospitalLvlStr(i));
        for (int i = 0; i < GlobaleData.MaxDoctorLvl(); i++) items.Add(LgManager.GetDoctorZhiCheng(i));
        for (int i = 0; i < GlobaleData.MaxNurseLvl(); i++) items.Add(LgManager.GetNurseZhiCheng(i));
        for (int i = 0; i < (int)KeShiType.KeShi_Count; i++)
        {
            items.Add(LgManager.GetKeShiName((KeShiType)i));
            items.Add(LgManager.GetKeShiDes((KeShiType)i));
        }
        for (int i = 0; i < (int)XueLiType.XueLiType_count; i++) items.Add(LgManager.GetXueLitName((XueLiType)i));
        // The week names and pause texts are checked at fixed counts of 7 and 4.
        for (int i = 0; i < 7; i++) items.Add(LgManager.GetWeekName(i));
        for (int i = 0; i < 4; i++) items.Add(LgManager.GetPauseStr(i));
        items.AddRange(new[] { LgManager.GetSex(true), LgManager.GetSex(false), LgManager.GetSexIcon(true), LgManager.GetSexIcon(false),
            LgManager.GetPeoTypeStr(PeoType.PeoType_doctor), LgManager.GetPeoTypeStr(PeoType.PeoType_nurse),
            LgManager.GetLvlStr(3), LgManager.GetCurAndMax(1, 5), LgManager.GetTimeStr(1), LgManager.RandomStudioName() });
        for (int i = 0; i < (int)ChengJiuType.ChengJiuCount; i++)
        {
            items.Add(LgManager.GetChenhgJiuName((ChengJiuType)i));
            // Every achievement description must carry exactly one slot, {0}.
            AssertSlots(LgManager.GetChenhgJiuDes((ChengJiuType)i), 1, "achievement " + i);
        }
        int[] sizes = { LgManager.GetMTCSize(), LgManager.GetCarSize(), LgManager.GetFeiJiSize(), LgManager.GetLunChuanSize(), LgManager.GetBieShuSize(), LgManager.GetDaoYuSize() };
        for (int t = 0; t < sizes.Length; t++)
        {
            // Luxury items are indexed as 100 * type + k, so each type's size must stay within 1
            // to 100 to keep its block from running into the next. For example, the third item of
            // type 2 is 202.
            Assert.InRange(sizes[t], 1, 100);
            for (int k = 0; k < sizes[t]; k++) items.Add(SheChiPinCellInfo.GetSheChiPinStruct(100 * t + k).name);
        }
        for (int i = 0; i < LgManager.GetFuPinSize(); i++) items.Add(LgManager.GetFuPinInfo(i).name);
        for (int i = 0; i < (int)GuPiaoType.GeneType_count; i++) items.Add(LgManager.GetGuPiaoInfoStruct((GuPiaoType)i).name);
        for (int i = 0; i < (int)XuanChuanType.XuanChuanType_count; i++) items.Add(new XuanChuanCellInfo((XuanChuanType)i).GetName());
        for (int i = 0; i < (int)ProduceType.ProduceType_Count; i++) items.Add(new ProduceInfo((ProduceType)i).GetName());
        for (int i = 0; i < (int)CaiType.CaiType_weicai_count; i++) items.Add(new CaiCellInfo((CaiType)i).GetDes());
        // One check over everything collected, so a single null or empty name anywhere fails the
        // test.
        Assert.DoesNotContain(items, s => string.IsNullOrEmpty(s));
    }

    [Fact]
    public void DearerItemsRankHigher()
    {
        int[] sizes = { LgManager.GetMTCSize(), LgManager.GetCarSize(), LgManager.GetFeiJiSize(), LgManager.GetLunChuanSize(), LgManager.GetBieShuSize(), LgManager.GetDaoYuSize() };
        for (int t = 0; t < sizes.Length; t++)
        {
            for (int k = 1; k < sizes[t]; k++)
            {
                // Prices must rise strictly within each type's block, for example item 201 must
                // cost less than 202. The first item of each block is not compared with the
                // previous type.
                Assert.True(SheChiPinCellInfo.GetSheChiPinStruct(100 * t + k - 1).price < SheChiPinCellInfo.GetSheChiPinStruct(100 * t + k).price);
            }
        }
        for (int i = 1; i < LgManager.GetFuPinSize(); i++)
        {
            Assert.True(LgManager.GetFuPinInfo(i - 1).Price() < LgManager.GetFuPinInfo(i).Price());
        }
        for (int i = 1; i < (int)XuanChuanType.XuanChuanType_count; i++)
        {
            var a = new XuanChuanCellInfo((XuanChuanType)(i - 1));
            var b = new XuanChuanCellInfo((XuanChuanType)i);
            // Each ad campaign must beat the one before it on all three measures at once: price,
            // campaign time and buff rate.
            Assert.True(a.Price() < b.Price() && a.GetNeedXuanChuanTime() < b.GetNeedXuanChuanTime() && a.GetAddBuffRate() < b.GetAddBuffRate());
        }
    }

    [Fact]
    public void OpenedCuisineCanUnlockItsNextRecipe()
    {
        // CaiPuUI shows UnlockLvl 0 as owned; the recipe at UnLockCaiPuIndex needs index * 10.
        var produce = new ProduceInfo(ProduceType.ProduceType_0);
        // After the unlock, the recipe index must be at least 1 and its needed level must fit the
        // cuisine's levels. With index 1 the recipe needs level 10, so GetMaxProduceLvl must be at
        // least 9.
        produce.UnLockEvent();
        Assert.True(0 < produce.UnLockCaiPuIndex * 10);
        Assert.True(produce.UnLockCaiPuIndex * 10 <= produce.GetMaxProduceLvl() + 1);
    }
}
