/*
 * Runs setMyData on a reset proxy with no scene loaded: fire level 2 and runestone 0 at 2 give
 * isFire, fireHurt 1 and attack 30.
 */
using Assets.scripts.model;
using Xunit;

namespace Tests
{
    public class ModelTests
    {
        [Fact]
        public void setMyDataTurnsLevelsAndRunestonesIntoStats()
        {
            Game.fresh();
            GamePorxy p = GamePorxy.getInstance();
            p.initEquipData();
            p.initSkillData();
            p.heroVO.huoLv = 2;
            p.heroVO.equipFS[0] = 2;
            p.setMyData();
            Assert.True(p.heroVO.isFire);
            Assert.Equal(1, p.heroVO.fireHurt);
            Assert.Equal(30, p.heroVO.at);
        }
    }
}
