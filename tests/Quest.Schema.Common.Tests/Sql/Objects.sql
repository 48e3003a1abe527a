SELECT o.name
FROM objects o
ORDER BY o.name
