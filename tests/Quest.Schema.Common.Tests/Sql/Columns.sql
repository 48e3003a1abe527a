SELECT t.name AS table_name, c.name
FROM columns c
JOIN objects t ON t.id = c.table_id
ORDER BY t.name, c.name
