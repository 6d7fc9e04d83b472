using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data.Common;

namespace SolneRio.DataManager
{
    public interface IFamilyTable
    {
        /// <summary>
        /// 添加族
        /// </summary>
        /// <param name="category"></param>
        /// <param name="family"></param>
        /// <param name="tr"></param>
        /// <returns></returns>
        bool Add(DbCategory category, DbFamily family, DbTransaction tr);

        /// <summary>
        /// 删除族
        /// </summary>
        /// <param name="family"></param>
        /// <returns></returns>
        bool Remove(DbFamily family);

        /// <summary>
        /// 更新族
        /// </summary>
        /// <param name="family"></param>
        /// <returns></returns>
        bool Update(DbFamily family);

        /// <summary>
        /// 返回指定ID信息的族
        /// </summary>
        DbFamily this[Guid id] { get; }

        /// <summary>
        /// 返回指定名称信息的族
        /// </summary>
        DbFamily this[String name] { get; }

        /// <summary>
        /// 返回本指定分类下所有族的信息
        /// </summary>
        List<DbFamily> this[Parent parent] { get; }

        /// <summary>
        /// 获取分类下起始范围内族的列表
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        List<DbFamily> this[Parent parent, int start, int end] { get; }

        /// <summary>
        /// 获取本指定分类下所有族的总个数
        /// </summary>
        int Count(Parent parent);

        /// <summary>
        /// 获取库中所有族的总个数
        /// </summary>
        int Count();

        /// <summary>
        /// 更换族的创建日期
        /// </summary>
        /// <param name="family"></param>
        void ReDateByNow(DbFamily family);

        /// <summary>
        /// 获取所有族对象
        /// </summary>
        /// <returns></returns>
        List<DbFamily> GetAll();

        /// <summary>
        /// 由族名称查询族
        /// </summary>
        /// <param name="familyName"></param>
        /// <returns></returns>
        List<DbFamily> SearchFamily(string familyName);

        /// <summary>
        /// 由时间查询族
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        List<DbFamily> SearchFamily(DateTime startTime, DateTime endTime);

        /// <summary>
        /// 由时间查询族的个数
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        int SearchFamilyCount(DateTime startTime, DateTime endTime);

        /// <summary>
        /// 由时间查询族（开始结束范围内）
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        List<DbFamily> SearchFamily(DateTime startTime, DateTime endTime, int start, int end);

        /// <summary>
        /// 由名称查询族的个数
        /// </summary>
        /// <param name="familyName"></param>
        /// <returns></returns>
        int SearchFamilyCount(string familyName);

        /// <summary>
        /// 由名称查询族
        /// </summary>
        /// <param name="familyName"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        List<DbFamily> SearchFamily(string familyName, int start, int end);
    }
}
