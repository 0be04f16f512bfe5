/*
 * Each IAP ID pairs with the amount at the same index.
 */
using UnityEngine;

public static class StaticData {


	//来自IAP插件的数据
	public static string[] IAP_IDs = { "getcoins004","getcoins001","getcoins002","gems004","gems001","gems002"};

	public static int[] Purduct_Number = { 200000,85000,25000,600,250,75};
}
